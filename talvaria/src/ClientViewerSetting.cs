/*
 * Edits a tree of client groups, clients, groups and viewers shown in a ClientTreeView, showing
 * one settings group box at a time for the selected node and filling it from the node's Tag
 * record. Add buttons insert a record with a default name under the selected item and attach a
 * child node to it. Update buttons save the edited text and refresh the node. Delete buttons ask
 * for confirmation, delete the record and remove the node. Each database call's outcome is written
 * to the operation log and reported in a message box. The four cached record fields are set by
 * select_node, so the handlers that read them depend on the matching kind of node having been
 * selected first.
 */
namespace talvaria
{
	using System ;
	using System.Collections.Generic ;
	using System.Windows.Forms ;
	using System.Net ;

	using ZalraRia.Windows ;

	/// <summary>
	/// クライアント及びビューワーの設定を行うクラス
	/// </summary>
	public partial class ClientViewerSetting : UserControl
	{
		#region 定数

		#endregion

		#region 変数
		/// <summary>
		/// Shared singleton instances: _db performs every insert, update, delete and operation-log
		/// call below, and _lang supplies the operation names and message texts those handlers pass
		/// on.
		/// </summary>
		protected ProjectLog _log = ProjectLog.Instance ;
		protected ProjectIni _ini = ProjectIni.Instance ;
		protected ProjectDatabase _db = ProjectDatabase.Instance ;
		protected ProjectLanguage _lang = ProjectLanguage.Instance ;
		protected ProjectPosition _position = ProjectPosition.Instance ;
		/// <summary>
		/// Records behind the last selected node of each kind. They are assigned in select_node,
		/// replaced after each successful update, and read by the add, update and delete handlers
		/// of the matching panel.
		/// </summary>
		private ClientGroupData _clientGroupData ;
		private ClientData _clientData ;
		private GroupData _groupData ;
		private ViewerData _viewerData ;
		#endregion


		#region 初期化

		/// <summary>
		/// 初期化
		/// </summary>
		public ClientViewerSetting ()
		{
			InitializeComponent () ;
		}
		#endregion

		#region イベント
		/// <summary>
		/// Skipped in the designer so no data is loaded there. Otherwise it fills and expands the
		/// tree, hides all four panels, then selects the first node. That selection raises
		/// AfterSelect, which shows the panel for that node.
		/// </summary>
		private void ClientViewerSetting_Load ( object sender , EventArgs e )
		{
			if ( this.DesignMode )
			{
				return ;
			}
			this.treeView.SetClientList () ;
			this.treeView.ExpandAll () ;
			//コントロールを非表示にする
			this.groupBoxClientGroup.Visible = false ;
			this.groupBoxClient.Visible = false ;
			this.groupBoxGroup.Visible = false ;
			this.groupBoxViewer.Visible = false ;

			try
			{
				// Indexing Nodes[0] throws when the tree has no nodes; the empty catch then leaves
				// every panel hidden.
				this.treeView.SelectedNode = this.treeView.Nodes[ 0 ] ;
			}
			catch ( Exception )
			{
			}
		}
		#endregion

		private void treeView_AfterSelect ( object sender , TreeViewEventArgs e )
		{
			this.select_node ( e.Node ) ;
		}

		/// <summary>
		/// A null node hides every panel. Otherwise the panel is chosen by the type name string of
		/// node.Tag, the record is cached, and its values are copied into that panel's text boxes.
		/// A Tag whose type name matches no case changes nothing.
		/// </summary>
		private void select_node ( TreeNode node )
		{
			if ( node == null )
			{
				this.groupBoxClientGroup.Visible = false ;
				this.groupBoxClient.Visible = false ;
				this.groupBoxGroup.Visible = false ;
				this.groupBoxViewer.Visible = false ;
				return ;
			}
			var data = node.Tag ;
			switch ( data.GetType ().ToString () )
			{
				case "ClientGroupData":
					this.groupBoxClientGroup.Visible = true ;
					this.groupBoxClient.Visible = false ;
					this.groupBoxGroup.Visible = false ;
					this.groupBoxViewer.Visible = false ;
					this._clientGroupData = ( ClientGroupData ) data ;
					this.txtClientGroupName.Text = this._clientGroupData.Name ;
					// This button sits in the tree panel, not the client group panel, and is
					// enabled only on the center server. Its state is refreshed only when a client
					// group node is selected.
					this.btnClientGroupAdd.Enabled = this._db.IsCenterServer ;
					this.btnClientGroupDelete.Enabled = true ;
					// Deletion of the group stays disabled if any client in its ClientList has ID
					// 1.
					foreach ( ClientData item in this._clientGroupData.ClientList )
					{
						if ( item.ID == 1 )
						{
							this.btnClientGroupDelete.Enabled = false ;
						}
					}
					break ;

				case "ClientData":
					this.groupBoxClientGroup.Visible = false ;
					this.groupBoxClient.Visible = true ;
					this.groupBoxGroup.Visible = false ;
					this.groupBoxViewer.Visible = false ;
					this._clientData = ( ClientData ) data ;
					// Assigning Text raises TextChanged when the value differs, which recomputes
					// the update button's enabled state.
					this.txtClientID.Text = this._clientData.ID.ToString () ;
					this.txtClientName.Text = this._clientData.Name ;
					this.btnClientAdd.Enabled = this._db.IsCenterServer ;
					// The client whose ID equals _db.ClientID cannot be deleted; any other client
					// can.
					this.btnClientDelete.Enabled = this._db.ClientID != this._clientData.ID ;
					break ;

				case "GroupData":
					this.groupBoxClientGroup.Visible = false ;
					this.groupBoxClient.Visible = false ;
					this.groupBoxGroup.Visible = true ;
					this.groupBoxViewer.Visible = false ;
					this._groupData = ( GroupData ) data ;
					this.txtGroup.Text = this._groupData.Name ;
					break ;

				case "ViewerData":
					this.groupBoxClientGroup.Visible = false ;
					this.groupBoxClient.Visible = false ;
					this.groupBoxGroup.Visible = false ;
					this.groupBoxViewer.Visible = true ;
					this._viewerData = ( ViewerData ) data ;
					this.txtViewer.Text = this._viewerData.Name ;
					this.txtViewerIpAddress.Text = this._viewerData.IPAddress ;
					break ;

				default:
					break ;
			}
		}

		/// <summary>
		/// The client group, client and group update buttons are enabled only while their name box
		/// is non-empty.
		/// </summary>
		private void txtClientGroupName_TextChanged ( object sender , EventArgs e )
		{
			this.btnClientGroupUpdate.Enabled = ( txtClientGroupName.Text.Length > 0 ) ;
		}

		private void txtClient_TextChanged ( object sender , EventArgs e )
		{
			this.btnClientUpdate.Enabled = ( txtClientName.Text.Length > 0 ) ;
		}

		private void txtGroup_TextChanged ( object sender , EventArgs e )
		{
			this.btnGroupUpdate.Enabled = ( txtGroup.Text.Length > 0 ) ;
		}

		private void txtViewer_TextChanged ( object sender , EventArgs e )
		{
			this.check_viewer_control_enabled () ;
		}

		private void txtViewerIpAddress_TextChanged ( object sender , EventArgs e )
		{
			this.check_viewer_control_enabled () ;
		}

		private void check_viewer_control_enabled ()
		{
			IPAddress ip ;
			this.btnViewerUpdate.Enabled = ( txtViewer.Text.Length > 0 )
				&& IPAddress.TryParse ( this.txtViewerIpAddress.Text , out ip ) ;
		}

		/// <summary>
		/// The selection moves to the previous sibling, or else the next one, before the node is
		/// removed. select_node is then called with whatever is selected, and it hides every panel
		/// when that is null.
		/// </summary>
		private void delete_node ()
		{
			var baseNode = this.treeView.SelectedNode ;
			var prevNode = this.treeView.SelectedNode.PrevNode ;
			var nextNode = this.treeView.SelectedNode.NextNode ;
			var parentNode = this.treeView.SelectedNode.Parent ;
			if ( prevNode != null )
			{
				this.treeView.SelectedNode = prevNode ;
			}
			else
			{
				if ( nextNode != null )
				{
					this.treeView.SelectedNode = nextNode ;
				}
			}
			baseNode.Remove () ;
			this.select_node ( this.treeView.SelectedNode ) ;
		}

		/// <summary>
		/// Inserts a client group named "CLIENTGROUP". On success the tree adds it, and the node
		/// that was selected beforehand is expanded.
		/// </summary>
		private void btnClientGroupAdd_Click ( object sender , EventArgs e )
		{
			var clientGroup = new ClientGroupData () ;
			clientGroup.Name = "CLIENTGROUP" ;

			var result = this._db.InsertClientGroupData ( clientGroup ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientGroupInsert" ) , false ) ;
				ShowMessageBox.ErrorMessage ( _lang.GetMessage ( "ClientGroupInsertError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientGroupInsert" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ClientGroupInsertComplete" ) ) ;
			var addNode = this.treeView.SelectedNode ;
			this.treeView.AddClientGroup ( clientGroup ) ;
			addNode.Expand () ;
		}

		/// <summary>
		/// Uses the cached client group, so a client group node must be selected. A group named "A"
		/// gives a new client "A CLIENT".
		/// </summary>
		private void btnClientAdd_Click ( object sender , EventArgs e )
		{
			var client = new ClientData () ;
			client.ClientGroupID = this._clientGroupData.ID ;
			client.Name = this._clientGroupData.Name + " CLIENT" ;

			var result = this._db.InsertClientData ( client ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientInsert" ) , false ) ;
				ShowMessageBox.ErrorMessage ( _lang.GetMessage ( "ClientInsertError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientInsert" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ClientInsertComplete" ) ) ;
			var addNode = this.treeView.SelectedNode ;
			this.treeView.AddClient ( addNode , client ) ;
			addNode.Expand () ;
		}

		/// <summary>
		/// Takes its parent from the cached client: group "B GROUP" for client "B", with ClientID
		/// set to that client's ID.
		/// </summary>
		private void btnGroupAdd_Click ( object sender , EventArgs e )
		{
			var group = new GroupData () ;
			group.ClientID = this._clientData.ID ;
			group.Name = this._clientData.Name + " GROUP" ;

			var result = this._db.InsertGroupData ( group ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "GroupInsert" ) , false ) ;
				ShowMessageBox.ErrorMessage ( this._lang.GetMessage ( "GroupInsertError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "GroupInsert" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "GroupInsertComplete" ) ) ;
			var addNode = this.treeView.SelectedNode ;
			this.treeView.AddGroup ( addNode , group ) ;
			addNode.Expand () ;
		}

		private void btnViewerAdd_Click ( object sender , EventArgs e )
		{
			var viewer = new ViewerData () ;
			viewer.ClientID = this._groupData.ClientID ;
			viewer.GroupID = this._groupData.ID ;
			viewer.Name = this._groupData.Name + " VIEWER" ;
			viewer.IPAddress = "0.0.0.0" ;

			// The node is added only after the insert succeeds; a failure logs a false result,
			// shows an error and leaves the tree unchanged.
			var result = this._db.InsertViewerData ( viewer ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ViewerInsert" ) , false ) ;
				ShowMessageBox.ErrorMessage ( this._lang.GetMessage ( "ViewerInsertError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ViewerInsert" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ViewerInsertComplete" ) ) ;
			var addNode = this.treeView.SelectedNode ;
			this.treeView.AddViewer ( addNode , viewer ) ;
			addNode.Expand () ;

		}

		/// <summary>
		/// Edits the object returned by Clone rather than the cached record, so a failed save
		/// leaves the cache as it was. Only after success is the node refreshed and the cache
		/// replaced with another Clone of the saved record.
		/// </summary>
		private void btnClientGroupUpdate_Click ( object sender , EventArgs e )
		{
			//データの更新
			var clientGroup = ( ClientGroupData ) this._clientGroupData.Clone () ;
			clientGroup.Name = this.txtClientGroupName.Text ;

			bool result = this._db.UpdateClientGroupData ( clientGroup ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientGroupUpdate" ) , false ) ;
				ShowMessageBox.ErrorMessage ( _lang.GetMessage ( "ClientGroupUpdateError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientGroupUpdate" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ClientGroupUpdateComplete" ) ) ;

			this.treeView.EditClientGroup ( this.treeView.SelectedNode , clientGroup ) ;
			this._clientGroupData = ( ClientGroupData ) clientGroup.Clone () ;
		}

		/// <summary>
		/// Only the name is taken from the form; the read-only ID box is never written back.
		/// </summary>
		private void btnClientUpdate_Click ( object sender , EventArgs e )
		{
			//データの更新
			var client = ( ClientData ) this._clientData.Clone () ;
			client.Name = this.txtClientName.Text ;

			bool result = this._db.UpdateClientData ( client ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientUpdate" ) , false ) ;
				ShowMessageBox.ErrorMessage ( _lang.GetMessage ( "ClientUpdateError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientUpdate" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ClientUpdateComplete" ) ) ;

			this.treeView.EditClient ( this.treeView.SelectedNode , client ) ;
			this._clientData = ( ClientData ) client.Clone () ;
		}

		private void btnGroupUpdate_Click ( object sender , EventArgs e )
		{
			//データの更新
			var group = ( GroupData ) this._groupData.Clone () ;
			group.Name = this.txtGroup.Text ;

			bool result = this._db.UpdateGroupData ( group ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "GroupUpdate" ) , false ) ;
				ShowMessageBox.ErrorMessage ( this._lang.GetMessage ( "GroupUpdateError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "GroupUpdate" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "GroupUpdateComplete" ) ) ;

			this.treeView.EditGroup ( this.treeView.SelectedNode , group ) ;
			this._groupData = ( GroupData ) group.Clone () ;
		}

		/// <summary>
		/// Name and IP are both copied from the form. The button is enabled only when
		/// check_viewer_control_enabled accepts both values.
		/// </summary>
		private void btnViewerUpdate_Click ( object sender , EventArgs e )
		{
			//データの更新
			var viewer = ( ViewerData ) this._viewerData.Clone () ;
			viewer.Name = this.txtViewer.Text ;
			viewer.IPAddress = this.txtViewerIpAddress.Text ;

			bool result = this._db.UpdateViewerData ( viewer ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ViewerUpdate" ) , false ) ;
					ShowMessageBox.ErrorMessage ( _lang.GetMessage ( "ViewerUpdateError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ViewerUpdate" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ViewerUpdateComplete" ) ) ;

			this.treeView.EditViewer ( this.treeView.SelectedNode , viewer ) ;
			this._viewerData = ( ViewerData ) viewer.Clone () ;
		}

		/// <summary>
		/// Only an explicit Yes continues. The cached record is deleted, and the node is removed
		/// through delete_node only when the database reports success.
		/// </summary>
		private void btnClientGroupDelete_Click ( object sender , EventArgs e )
		{
			//削除確認
			DialogResult result1 = ShowMessageBox.YesNoMessage ( _lang.GetMessage ( "ClientGroupDeleteQuestion" ) ) ;

			if ( result1 != System.Windows.Forms.DialogResult.Yes )
			{
				return ;
			}
			//選択されているデータを削除する
			bool result = this._db.DeleteClientGroupData ( this._clientGroupData ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientGroupDelete" ) , false ) ;
				ShowMessageBox.ErrorMessage ( _lang.GetMessage ( "ClientGroupDeleteError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientGroupDelete" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ClientGroupDeleteComplete" ) ) ;

			this.delete_node () ;
		}

		/// <summary>
		/// The same confirm, delete, log and remove sequence as the client group case, applied to
		/// the cached client record.
		/// </summary>
		private void btnClientDelete_Click ( object sender , EventArgs e )
		{
			//削除確認
			DialogResult result1 = ShowMessageBox.YesNoMessage ( _lang.GetMessage ( "ClientDeleteQuestion" ) ) ;

			if ( result1 != System.Windows.Forms.DialogResult.Yes )
			{
				return ;
			}
			//選択されているデータを削除する
			bool result = this._db.DeleteClientData ( this._clientData ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientDelete" ) , false ) ;
				ShowMessageBox.ErrorMessage ( _lang.GetMessage ( "ClientDeleteError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ClientDelete" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ClientDeleteComplete" ) ) ;

			this.delete_node () ;
		}

		/// <summary>
		/// Deletes the cached group record. On failure the node stays in the tree and selected.
		/// </summary>
		private void btnGroupDelete_Click ( object sender , EventArgs e )
		{
			//削除確認
			DialogResult result1 = ShowMessageBox.YesNoMessage ( _lang.GetMessage ( "GroupDeleteQuestion" ) ) ;

			if ( result1 != System.Windows.Forms.DialogResult.Yes )
			{
				return ;
			}
			//選択されているデータを削除する
			bool result = this._db.DeleteGroupData ( this._groupData ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "GroupDelete" ) , false ) ;
				ShowMessageBox.ErrorMessage ( this._lang.GetMessage ( "GroupDeleteError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "GroupDelete" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "GroupDeleteComplete" ) ) ;

			this.delete_node () ;
		}

		/// <summary>
		/// Deletes the cached viewer record. After success, delete_node moves the selection to a
		/// sibling and refreshes the visible panel.
		/// </summary>
		private void btnViewerDelete_Click ( object sender , EventArgs e )
		{
			//削除確認
			DialogResult result1 = ShowMessageBox.YesNoMessage ( _lang.GetMessage ( "ViewerDeleteQuestion" ) ) ;

			if ( result1 != System.Windows.Forms.DialogResult.Yes )
			{
				return ;
			}
			//選択されているデータを削除する
			bool result = this._db.DeleteViewerData ( this._viewerData ) ;

			if ( !result )
			{
				this._db.InsertOperationLog ( this._lang.GetOperation ( "ViewerDelete" ) , false ) ;
				ShowMessageBox.ErrorMessage ( this._lang.GetMessage ( "ViewerDeleteError" ) ) ;
				return ;
			}
			this._db.InsertOperationLog ( this._lang.GetOperation ( "ViewerDelete" ) ) ;
			ShowMessageBox.InformationMessage ( this._lang.GetMessage ( "ViewerDeleteComplete" ) ) ;

			this.delete_node () ;
		}

	}
}
