/*
 * Plays a video file as looping, full-window content using two embedded Windows Media Player
 * controls that overlap on the form. Load keeps the contents directory from the settings, and
 * Start resolves Param[0] against it. Start plays .mpg and .mpeg files in mediaPlayerWindowlessOff
 * and every other file in mediaPlayerWindowlessOn, then sizes and shows the form, powers on the
 * display and hides the parent window. Stop reverses this, and UnLoad stops the On player before
 * the base cleanup.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ZALDEFEN.ContentsViewer.Content
{
	public class ContentInfo : ContentBaseForm, IContent
	{
		private const string _sKey				= "MOVIE";
		private const int idxContentFile		= 0;
		private const int idxRealFileName		= 1;
		/// <summary>
		/// Empty, so no named settings are read; Param is read by position through the two index
		/// constants.
		/// </summary>
		private readonly string[] _sParamNames	= new string[]
													  {
													  };
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Both players sit at the same origin with the same size and anchors, so only the one that
		/// Start makes Visible is seen.
		/// </summary>
		private AxWMPLib.AxWindowsMediaPlayer mediaPlayerWindowlessOn;
		private AxWMPLib.AxWindowsMediaPlayer mediaPlayerWindowlessOff;
		private DirectoryInfo _dirContents;

		public ContentInfo() : base(_sKey)
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region デザイナ専用

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentInfo));
			this.mediaPlayerWindowlessOn = new AxWMPLib.AxWindowsMediaPlayer();
			this.mediaPlayerWindowlessOff = new AxWMPLib.AxWindowsMediaPlayer();
			((System.ComponentModel.ISupportInitialize)(this.mediaPlayerWindowlessOn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mediaPlayerWindowlessOff)).BeginInit();
			this.SuspendLayout();
			// 
			// mediaPlayerWindowlessOn
			// 
			this.mediaPlayerWindowlessOn.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Left;
			this.mediaPlayerWindowlessOn.Enabled = true;
			this.mediaPlayerWindowlessOn.Location = new System.Drawing.Point(0, 0);
			this.mediaPlayerWindowlessOn.Name = "mediaPlayerWindowlessOn";
			this.mediaPlayerWindowlessOn.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("mediaPlayerWindowlessOn.OcxState")));
			this.mediaPlayerWindowlessOn.Size = new System.Drawing.Size(300, 300);
			this.mediaPlayerWindowlessOn.TabIndex = 0;
			// 
			// mediaPlayerWindowlessOff
			// 
			this.mediaPlayerWindowlessOff.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Left;
			this.mediaPlayerWindowlessOff.Enabled = true;
			this.mediaPlayerWindowlessOff.Location = new System.Drawing.Point(0, 0);
			this.mediaPlayerWindowlessOff.Name = "mediaPlayerWindowlessOff";
			this.mediaPlayerWindowlessOff.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("mediaPlayerWindowlessOff.OcxState")));
			this.mediaPlayerWindowlessOff.Size = new System.Drawing.Size(300, 300);
			this.mediaPlayerWindowlessOff.TabIndex = 1;
			// 
			// ContentInfo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.ClientSize = new System.Drawing.Size(300, 300);
			this.Controls.Add(this.mediaPlayerWindowlessOff);
			this.Controls.Add(this.mediaPlayerWindowlessOn);
			this.Name = "ContentInfo";
			((System.ComponentModel.ISupportInitialize)(this.mediaPlayerWindowlessOn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mediaPlayerWindowlessOff)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region IContent メンバ

		public string Key
		{
			get
			{
				return _sKey;
			}
		}

		public string[] ParamNames
		{
			get
			{
				return _sParamNames;
			}
		}

		public override void Load( ContentSettingData data )
		{
			//ベースを最初に実行する
			base.Load(data);

			//取得しておく必要のあるデータを取得する
			_dirContents	= (DirectoryInfo)data.Param["ContentsDirectory"];
		}

		public override void UnLoad()
		{
			// Errors are ignored so base.UnLoad always runs.
			try
			{
				//ウィンドウを閉じる前に保険で。
				this.mediaPlayerWindowlessOn.Ctlcontrols.stop();
			}
			catch
			{ 
			}
			//ベースを最後に実行する
			base.UnLoad();
		}

		public void Start( ContentData data )
		{
			// Param[0] is resolved against the directory taken in Load, so Load must run before
			// Start; an absolute path replaces that directory.
			string sFilename		= System.IO.Path.Combine(_dirContents.FullName, data.Param[idxContentFile]);
			// Lower-casing lets ".MPG" and ".Mpeg" reach the MPEG case below.
			string sExtName			= System.IO.Path.GetExtension(sFilename).ToLower();
			// Both switch branches assign this, so it is always set before use.
			AxWMPLib.AxWindowsMediaPlayer player;

			//コンテンツ紐ファイルから指定された拡張子
			//mpgやmpegはHDCONTROLでレンダリングできない。
			//ウィンドウレスで再生するよう切り替えをする。2008/12/24
			switch(sExtName)
			{
				// MPEG files play in the Off player and everything else in the On player; only the
				// chosen one is shown.
				case ".mpg":
				case ".mpeg":
					this.mediaPlayerWindowlessOn.Visible	= false;
					this.mediaPlayerWindowlessOff.Visible	= true;
					player									= this.mediaPlayerWindowlessOff;
					break;
				default:
					this.mediaPlayerWindowlessOn.Visible	= true;
					this.mediaPlayerWindowlessOff.Visible	= false;
					player									= this.mediaPlayerWindowlessOn;
					break;
			}

			//どちらもループストリームを有効にして再生する
			player.settings.setMode("loop", true);

			// Setting URL loads the file and play starts it; the loop mode set above makes it
			// repeat until Stop.
			player.URL			= sFilename;
			player.Ctlcontrols.play();

			//本体ウィンドウと同じサイズにする。
			this.set_size_parent_form();
			//フォームを表示する。
			this.show_form();

			//ディスプレイの電源を入れる。本体ウィンドウを一瞬表示して裏へもっていく。
			if(_display != null)
			{
				// Display errors are swallowed, so playback continues and the main window is still
				// hidden below.
				try
				{
					_display.Power(true);
					_display.Input(ZalraRia.Hardware.Display.EnumInput.InputAuto);
					_display.Display(ZalraRia.Hardware.Display.EnumDisplay.Standard);
				}
				catch{}
			}
			// Runs even when _display is null or a display command threw; Stop shows the parent
			// again.
			this.hide_parent_form();

		}

		public void Stop()
		{
			base.show_parent_form();
			//表示フォームを隠す。
			this.hide_form();
			//コンテンツを空にする！
			this.mediaPlayerWindowlessOn.URL	= "";
			// Both players are cleared and stopped, because no field records which one Start
			// chose.
			this.mediaPlayerWindowlessOff.URL	= "";
			//再生を止める
			this.mediaPlayerWindowlessOn.Ctlcontrols.stop();
			this.mediaPlayerWindowlessOff.Ctlcontrols.stop();
		}

		public string[] GetFileNames( ContentData data )
		{
			// Returns Param[0] as given, not the full path built in Start.
			string[] s	= new string[1];
			s[0]		= data.Param[idxContentFile];
			return s;
		}
		public string GetDataName( ContentData data )
		{
			// Param[1] holds the display name and Param[0] the file name.
			return data.Param[idxRealFileName];
		}

		#endregion
	}
}
