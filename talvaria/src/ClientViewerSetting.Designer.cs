namespace talvaria
{
	partial class ClientViewerSetting
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージリソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.groupBoxViewerList = new System.Windows.Forms.GroupBox();
			this.btnClientGroupAdd = new System.Windows.Forms.Button();
			this.treeView = new ClientTreeView();
			this.groupBoxClient = new System.Windows.Forms.GroupBox();
			this.txtClientID = new System.Windows.Forms.TextBox();
			this.lblClientName = new System.Windows.Forms.Label();
			this.btnClientUpdate = new System.Windows.Forms.Button();
			this.btnClientDelete = new System.Windows.Forms.Button();
			this.btnGroupAdd = new System.Windows.Forms.Button();
			this.txtClientName = new System.Windows.Forms.TextBox();
			this.lblClientID = new System.Windows.Forms.Label();
			this.groupBoxClientGroup = new System.Windows.Forms.GroupBox();
			this.btnClientAdd = new System.Windows.Forms.Button();
			this.btnClientGroupUpdate = new System.Windows.Forms.Button();
			this.btnClientGroupDelete = new System.Windows.Forms.Button();
			this.txtClientGroupName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBoxGroup = new System.Windows.Forms.GroupBox();
			this.btnGroupUpdate = new System.Windows.Forms.Button();
			this.btnViewerAdd = new System.Windows.Forms.Button();
			this.btnGroupDelete = new System.Windows.Forms.Button();
			this.txtGroup = new System.Windows.Forms.TextBox();
			this.lblGroup = new System.Windows.Forms.Label();
			this.groupBoxViewer = new System.Windows.Forms.GroupBox();
			this.btnViewerUpdate = new System.Windows.Forms.Button();
			this.btnViewerDelete = new System.Windows.Forms.Button();
			this.txtViewerIpAddress = new System.Windows.Forms.TextBox();
			this.lblViewerIpAddress = new System.Windows.Forms.Label();
			this.txtViewer = new System.Windows.Forms.TextBox();
			this.lblViewer = new System.Windows.Forms.Label();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.groupBoxViewerList.SuspendLayout();
			this.groupBoxClient.SuspendLayout();
			this.groupBoxClientGroup.SuspendLayout();
			this.groupBoxGroup.SuspendLayout();
			this.groupBoxViewer.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.Location = new System.Drawing.Point( 0, 0 );
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add( this.groupBoxViewerList );
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add( this.groupBoxClient );
			this.splitContainer.Panel2.Controls.Add( this.groupBoxClientGroup );
			this.splitContainer.Panel2.Controls.Add( this.groupBoxGroup );
			this.splitContainer.Panel2.Controls.Add( this.groupBoxViewer );
			this.splitContainer.Size = new System.Drawing.Size( 710, 646 );
			this.splitContainer.SplitterDistance = 255;
			this.splitContainer.TabIndex = 2;
			// 
			// groupBoxViewerList
			// 
			this.groupBoxViewerList.Controls.Add( this.btnClientGroupAdd );
			this.groupBoxViewerList.Controls.Add( this.treeView );
			this.groupBoxViewerList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxViewerList.Location = new System.Drawing.Point( 0, 0 );
			this.groupBoxViewerList.Name = "groupBoxViewerList";
			this.groupBoxViewerList.Size = new System.Drawing.Size( 255, 646 );
			this.groupBoxViewerList.TabIndex = 6;
			this.groupBoxViewerList.TabStop = false;
			this.groupBoxViewerList.Text = "ビュワー一覧";
			// 
			// btnClientGroupAdd
			// 
			this.btnClientGroupAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClientGroupAdd.Location = new System.Drawing.Point( 11, 616 );
			this.btnClientGroupAdd.Name = "btnClientGroupAdd";
			this.btnClientGroupAdd.Size = new System.Drawing.Size( 165, 23 );
			this.btnClientGroupAdd.TabIndex = 130;
			this.btnClientGroupAdd.Text = "クライアントグループを追加(&C)";
			this.btnClientGroupAdd.UseVisualStyleBackColor = true;
			this.btnClientGroupAdd.Click += new System.EventHandler( this.btnClientGroupAdd_Click );
			// 
			// treeView
			// 
			this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.treeView.Font = new System.Drawing.Font( "MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)) );
			this.treeView.HideSelection = false;
			this.treeView.ImageIndex = 0;
			this.treeView.Location = new System.Drawing.Point( 3, 16 );
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = 0;
			this.treeView.ShowNodeToolTips = true;
			this.treeView.Size = new System.Drawing.Size( 249, 590 );
			this.treeView.TabIndex = 0;
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.treeView_AfterSelect );
			// 
			// groupBoxClient
			// 
			this.groupBoxClient.Controls.Add( this.txtClientID );
			this.groupBoxClient.Controls.Add( this.lblClientName );
			this.groupBoxClient.Controls.Add( this.btnClientUpdate );
			this.groupBoxClient.Controls.Add( this.btnClientDelete );
			this.groupBoxClient.Controls.Add( this.btnGroupAdd );
			this.groupBoxClient.Controls.Add( this.txtClientName );
			this.groupBoxClient.Controls.Add( this.lblClientID );
			this.groupBoxClient.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxClient.Location = new System.Drawing.Point( 0, 0 );
			this.groupBoxClient.Name = "groupBoxClient";
			this.groupBoxClient.Size = new System.Drawing.Size( 451, 646 );
			this.groupBoxClient.TabIndex = 0;
			this.groupBoxClient.TabStop = false;
			this.groupBoxClient.Text = "クライアント設定";
			// 
			// txtClientID
			// 
			this.txtClientID.Location = new System.Drawing.Point( 136, 31 );
			this.txtClientID.Name = "txtClientID";
			this.txtClientID.ReadOnly = true;
			this.txtClientID.Size = new System.Drawing.Size( 59, 19 );
			this.txtClientID.TabIndex = 0;
			// 
			// lblClientName
			// 
			this.lblClientName.BackColor = System.Drawing.Color.Transparent;
			this.lblClientName.Location = new System.Drawing.Point( 8, 56 );
			this.lblClientName.Name = "lblClientName";
			this.lblClientName.Size = new System.Drawing.Size( 120, 32 );
			this.lblClientName.TabIndex = 127;
			this.lblClientName.Text = "クライアント名";
			this.lblClientName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnClientUpdate
			// 
			this.btnClientUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClientUpdate.Location = new System.Drawing.Point( 266, 614 );
			this.btnClientUpdate.Name = "btnClientUpdate";
			this.btnClientUpdate.Size = new System.Drawing.Size( 75, 23 );
			this.btnClientUpdate.TabIndex = 3;
			this.btnClientUpdate.Text = "更新(&U)";
			this.btnClientUpdate.UseVisualStyleBackColor = true;
			this.btnClientUpdate.Click += new System.EventHandler( this.btnClientUpdate_Click );
			// 
			// btnClientDelete
			// 
			this.btnClientDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClientDelete.Location = new System.Drawing.Point( 351, 614 );
			this.btnClientDelete.Name = "btnClientDelete";
			this.btnClientDelete.Size = new System.Drawing.Size( 75, 23 );
			this.btnClientDelete.TabIndex = 4;
			this.btnClientDelete.Text = "削除(&D)";
			this.btnClientDelete.UseVisualStyleBackColor = true;
			this.btnClientDelete.Click += new System.EventHandler( this.btnClientDelete_Click );
			// 
			// btnGroupAdd
			// 
			this.btnGroupAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnGroupAdd.Location = new System.Drawing.Point( 16, 614 );
			this.btnGroupAdd.Name = "btnGroupAdd";
			this.btnGroupAdd.Size = new System.Drawing.Size( 128, 23 );
			this.btnGroupAdd.TabIndex = 2;
			this.btnGroupAdd.Text = "グループを追加(&G)";
			this.btnGroupAdd.UseVisualStyleBackColor = true;
			this.btnGroupAdd.Click += new System.EventHandler( this.btnGroupAdd_Click );
			// 
			// txtClientName
			// 
			this.txtClientName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtClientName.Location = new System.Drawing.Point( 136, 63 );
			this.txtClientName.Name = "txtClientName";
			this.txtClientName.Size = new System.Drawing.Size( 284, 19 );
			this.txtClientName.TabIndex = 1;
			this.txtClientName.TextChanged += new System.EventHandler( this.txtClient_TextChanged );
			// 
			// lblClientID
			// 
			this.lblClientID.BackColor = System.Drawing.Color.Transparent;
			this.lblClientID.Location = new System.Drawing.Point( 8, 24 );
			this.lblClientID.Name = "lblClientID";
			this.lblClientID.Size = new System.Drawing.Size( 120, 32 );
			this.lblClientID.TabIndex = 126;
			this.lblClientID.Text = "クライアント名";
			this.lblClientID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBoxClientGroup
			// 
			this.groupBoxClientGroup.Controls.Add( this.btnClientAdd );
			this.groupBoxClientGroup.Controls.Add( this.btnClientGroupUpdate );
			this.groupBoxClientGroup.Controls.Add( this.btnClientGroupDelete );
			this.groupBoxClientGroup.Controls.Add( this.txtClientGroupName );
			this.groupBoxClientGroup.Controls.Add( this.label2 );
			this.groupBoxClientGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxClientGroup.Location = new System.Drawing.Point( 0, 0 );
			this.groupBoxClientGroup.Name = "groupBoxClientGroup";
			this.groupBoxClientGroup.Size = new System.Drawing.Size( 451, 646 );
			this.groupBoxClientGroup.TabIndex = 2;
			this.groupBoxClientGroup.TabStop = false;
			this.groupBoxClientGroup.Text = "クライアントグループ設定";
			// 
			// btnClientAdd
			// 
			this.btnClientAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnClientAdd.Location = new System.Drawing.Point( 16, 614 );
			this.btnClientAdd.Name = "btnClientAdd";
			this.btnClientAdd.Size = new System.Drawing.Size( 128, 23 );
			this.btnClientAdd.TabIndex = 1;
			this.btnClientAdd.Text = "クライアントを追加(&C)";
			this.btnClientAdd.UseVisualStyleBackColor = true;
			this.btnClientAdd.Click += new System.EventHandler( this.btnClientAdd_Click );
			// 
			// btnClientGroupUpdate
			// 
			this.btnClientGroupUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClientGroupUpdate.Location = new System.Drawing.Point( 266, 614 );
			this.btnClientGroupUpdate.Name = "btnClientGroupUpdate";
			this.btnClientGroupUpdate.Size = new System.Drawing.Size( 75, 23 );
			this.btnClientGroupUpdate.TabIndex = 4;
			this.btnClientGroupUpdate.Text = "更新(&U)";
			this.btnClientGroupUpdate.UseVisualStyleBackColor = true;
			this.btnClientGroupUpdate.Click += new System.EventHandler( this.btnClientGroupUpdate_Click );
			// 
			// btnClientGroupDelete
			// 
			this.btnClientGroupDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClientGroupDelete.Location = new System.Drawing.Point( 351, 614 );
			this.btnClientGroupDelete.Name = "btnClientGroupDelete";
			this.btnClientGroupDelete.Size = new System.Drawing.Size( 75, 23 );
			this.btnClientGroupDelete.TabIndex = 3;
			this.btnClientGroupDelete.Text = "削除(&D)";
			this.btnClientGroupDelete.UseVisualStyleBackColor = true;
			this.btnClientGroupDelete.Click += new System.EventHandler( this.btnClientGroupDelete_Click );
			// 
			// txtClientGroupName
			// 
			this.txtClientGroupName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtClientGroupName.Location = new System.Drawing.Point( 136, 31 );
			this.txtClientGroupName.Name = "txtClientGroupName";
			this.txtClientGroupName.Size = new System.Drawing.Size( 287, 19 );
			this.txtClientGroupName.TabIndex = 0;
			this.txtClientGroupName.TextChanged += new System.EventHandler( this.txtClientGroupName_TextChanged );
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point( 8, 24 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 120, 32 );
			this.label2.TabIndex = 126;
			this.label2.Text = "クライアントグループ名";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBoxGroup
			// 
			this.groupBoxGroup.Controls.Add( this.btnGroupUpdate );
			this.groupBoxGroup.Controls.Add( this.btnViewerAdd );
			this.groupBoxGroup.Controls.Add( this.btnGroupDelete );
			this.groupBoxGroup.Controls.Add( this.txtGroup );
			this.groupBoxGroup.Controls.Add( this.lblGroup );
			this.groupBoxGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxGroup.Location = new System.Drawing.Point( 0, 0 );
			this.groupBoxGroup.Name = "groupBoxGroup";
			this.groupBoxGroup.Size = new System.Drawing.Size( 451, 646 );
			this.groupBoxGroup.TabIndex = 128;
			this.groupBoxGroup.TabStop = false;
			this.groupBoxGroup.Text = "グループ設定";
			// 
			// btnGroupUpdate
			// 
			this.btnGroupUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGroupUpdate.Location = new System.Drawing.Point( 266, 614 );
			this.btnGroupUpdate.Name = "btnGroupUpdate";
			this.btnGroupUpdate.Size = new System.Drawing.Size( 75, 23 );
			this.btnGroupUpdate.TabIndex = 2;
			this.btnGroupUpdate.Text = "更新(&U)";
			this.btnGroupUpdate.UseVisualStyleBackColor = true;
			this.btnGroupUpdate.Click += new System.EventHandler( this.btnGroupUpdate_Click );
			// 
			// btnViewerAdd
			// 
			this.btnViewerAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnViewerAdd.Location = new System.Drawing.Point( 16, 614 );
			this.btnViewerAdd.Name = "btnViewerAdd";
			this.btnViewerAdd.Size = new System.Drawing.Size( 128, 23 );
			this.btnViewerAdd.TabIndex = 1;
			this.btnViewerAdd.Text = "ビュワーを追加(&V)";
			this.btnViewerAdd.UseVisualStyleBackColor = true;
			this.btnViewerAdd.Click += new System.EventHandler( this.btnViewerAdd_Click );
			// 
			// btnGroupDelete
			// 
			this.btnGroupDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGroupDelete.Location = new System.Drawing.Point( 351, 614 );
			this.btnGroupDelete.Name = "btnGroupDelete";
			this.btnGroupDelete.Size = new System.Drawing.Size( 75, 23 );
			this.btnGroupDelete.TabIndex = 3;
			this.btnGroupDelete.Text = "削除(&D)";
			this.btnGroupDelete.UseVisualStyleBackColor = true;
			this.btnGroupDelete.Click += new System.EventHandler( this.btnGroupDelete_Click );
			// 
			// txtGroup
			// 
			this.txtGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtGroup.Location = new System.Drawing.Point( 136, 31 );
			this.txtGroup.Name = "txtGroup";
			this.txtGroup.Size = new System.Drawing.Size( 284, 19 );
			this.txtGroup.TabIndex = 0;
			this.txtGroup.TextChanged += new System.EventHandler( this.txtGroup_TextChanged );
			// 
			// lblGroup
			// 
			this.lblGroup.BackColor = System.Drawing.Color.Transparent;
			this.lblGroup.Location = new System.Drawing.Point( 8, 24 );
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.Size = new System.Drawing.Size( 120, 32 );
			this.lblGroup.TabIndex = 126;
			this.lblGroup.Text = "グループ名";
			this.lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBoxViewer
			// 
			this.groupBoxViewer.Controls.Add( this.btnViewerUpdate );
			this.groupBoxViewer.Controls.Add( this.btnViewerDelete );
			this.groupBoxViewer.Controls.Add( this.txtViewerIpAddress );
			this.groupBoxViewer.Controls.Add( this.lblViewerIpAddress );
			this.groupBoxViewer.Controls.Add( this.txtViewer );
			this.groupBoxViewer.Controls.Add( this.lblViewer );
			this.groupBoxViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxViewer.Location = new System.Drawing.Point( 0, 0 );
			this.groupBoxViewer.Name = "groupBoxViewer";
			this.groupBoxViewer.Size = new System.Drawing.Size( 451, 646 );
			this.groupBoxViewer.TabIndex = 2;
			this.groupBoxViewer.TabStop = false;
			this.groupBoxViewer.Text = "ビューワ設定";
			// 
			// btnViewerUpdate
			// 
			this.btnViewerUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnViewerUpdate.Location = new System.Drawing.Point( 271, 614 );
			this.btnViewerUpdate.Name = "btnViewerUpdate";
			this.btnViewerUpdate.Size = new System.Drawing.Size( 75, 23 );
			this.btnViewerUpdate.TabIndex = 2;
			this.btnViewerUpdate.Text = "更新(&U)";
			this.btnViewerUpdate.UseVisualStyleBackColor = true;
			this.btnViewerUpdate.Click += new System.EventHandler( this.btnViewerUpdate_Click );
			// 
			// btnViewerDelete
			// 
			this.btnViewerDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnViewerDelete.Location = new System.Drawing.Point( 356, 614 );
			this.btnViewerDelete.Name = "btnViewerDelete";
			this.btnViewerDelete.Size = new System.Drawing.Size( 75, 23 );
			this.btnViewerDelete.TabIndex = 3;
			this.btnViewerDelete.Text = "削除(&D)";
			this.btnViewerDelete.UseVisualStyleBackColor = true;
			this.btnViewerDelete.Click += new System.EventHandler( this.btnViewerDelete_Click );
			// 
			// txtViewerIpAddress
			// 
			this.txtViewerIpAddress.Location = new System.Drawing.Point( 136, 64 );
			this.txtViewerIpAddress.Name = "txtViewerIpAddress";
			this.txtViewerIpAddress.Size = new System.Drawing.Size( 131, 19 );
			this.txtViewerIpAddress.TabIndex = 1;
			this.txtViewerIpAddress.TextChanged += new System.EventHandler( this.txtViewerIpAddress_TextChanged );
			// 
			// lblViewerIpAddress
			// 
			this.lblViewerIpAddress.BackColor = System.Drawing.Color.Transparent;
			this.lblViewerIpAddress.Location = new System.Drawing.Point( 8, 57 );
			this.lblViewerIpAddress.Name = "lblViewerIpAddress";
			this.lblViewerIpAddress.Size = new System.Drawing.Size( 120, 32 );
			this.lblViewerIpAddress.TabIndex = 128;
			this.lblViewerIpAddress.Text = "IPアドレス";
			this.lblViewerIpAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtViewer
			// 
			this.txtViewer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtViewer.Location = new System.Drawing.Point( 136, 31 );
			this.txtViewer.Name = "txtViewer";
			this.txtViewer.Size = new System.Drawing.Size( 284, 19 );
			this.txtViewer.TabIndex = 0;
			this.txtViewer.TextChanged += new System.EventHandler( this.txtViewer_TextChanged );
			// 
			// lblViewer
			// 
			this.lblViewer.BackColor = System.Drawing.Color.Transparent;
			this.lblViewer.Location = new System.Drawing.Point( 8, 24 );
			this.lblViewer.Name = "lblViewer";
			this.lblViewer.Size = new System.Drawing.Size( 120, 32 );
			this.lblViewer.TabIndex = 126;
			this.lblViewer.Text = "ビューワ名";
			this.lblViewer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ClientViewerSetting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.splitContainer );
			this.Name = "ClientViewerSetting";
			this.Size = new System.Drawing.Size( 710, 646 );
			this.Load += new System.EventHandler( this.ClientViewerSetting_Load );
			this.splitContainer.Panel1.ResumeLayout( false );
			this.splitContainer.Panel2.ResumeLayout( false );
			this.splitContainer.ResumeLayout( false );
			this.groupBoxViewerList.ResumeLayout( false );
			this.groupBoxClient.ResumeLayout( false );
			this.groupBoxClient.PerformLayout();
			this.groupBoxClientGroup.ResumeLayout( false );
			this.groupBoxClientGroup.PerformLayout();
			this.groupBoxGroup.ResumeLayout( false );
			this.groupBoxGroup.PerformLayout();
			this.groupBoxViewer.ResumeLayout( false );
			this.groupBoxViewer.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.GroupBox groupBoxViewerList;
		private ClientTreeView treeView;
		private System.Windows.Forms.GroupBox groupBoxGroup;
		private System.Windows.Forms.TextBox txtGroup;
		private System.Windows.Forms.Label lblGroup;
		private System.Windows.Forms.GroupBox groupBoxViewer;
		private System.Windows.Forms.TextBox txtViewerIpAddress;
		private System.Windows.Forms.Label lblViewerIpAddress;
		private System.Windows.Forms.TextBox txtViewer;
		private System.Windows.Forms.Label lblViewer;
		private System.Windows.Forms.GroupBox groupBoxClient;
		private System.Windows.Forms.TextBox txtClientName;
		private System.Windows.Forms.Label lblClientID;
		private System.Windows.Forms.Button btnGroupUpdate;
		private System.Windows.Forms.Button btnGroupDelete;
		private System.Windows.Forms.Button btnViewerUpdate;
		private System.Windows.Forms.Button btnViewerDelete;
		private System.Windows.Forms.Button btnClientUpdate;
		private System.Windows.Forms.Button btnClientDelete;
		private System.Windows.Forms.Button btnGroupAdd;
		private System.Windows.Forms.Button btnClientAdd;
		private System.Windows.Forms.Button btnViewerAdd;
		private System.Windows.Forms.TextBox txtClientID;
		private System.Windows.Forms.Label lblClientName;
		private System.Windows.Forms.GroupBox groupBoxClientGroup;
		private System.Windows.Forms.Button btnClientGroupUpdate;
		private System.Windows.Forms.Button btnClientGroupDelete;
		private System.Windows.Forms.TextBox txtClientGroupName;
		private System.Windows.Forms.Button btnClientGroupAdd;
		private System.Windows.Forms.Label label2;




	}
}
