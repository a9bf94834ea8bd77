/*
 * Hosts a docking window with a texture view (ImgView2) and a resource view, plus a second menu
 * strip of resolution, debug and settings commands. Settings live in small text files under an
 * hd28 folder on the drive the program starts from. The resource-load mode is a code line in
 * Setting.txt, read back by the constructor; the language is a number in Language.txt, which is
 * only written. Debug commands and the window hooks forward to static Module1 calls and report
 * through message boxes. One form is shared through createInstance and Instance, and the save-data
 * command fetches bytes from FileServer and writes them with Module1's descriptor calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime;
using AxaForm;
using Servers;
using ResourceView;

namespace KH1Form
{
	unsafe public partial class KH1Form : BaseForm
	{
		/// <summary>
		/// Holds a window size; the constructor sets both fields to -1 rather than leaving them at
		/// 0.
		/// </summary>
		public class SaveData{
			public SaveData(){
				windowWidth = -1;
				windowHeight = -1;
			}
			public int windowWidth;
			public int windowHeight;
			
		}
		private unsafe Ixnezo.AppInterface* app;

        private ToolStripMenuItem CashSaveToolStripMenuItem;
		private ToolStripMenuItem sound_load_off_ToolStripMenuItem;
		private ToolStripMenuItem EventResourceToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem jPToolStripMenuItem;
		private ToolStripMenuItem uSToolStripMenuItem;
		private ToolStripMenuItem uKToolStripMenuItem;
		private ToolStripMenuItem fRToolStripMenuItem;
		private ToolStripMenuItem gRToolStripMenuItem;
		private ToolStripMenuItem sPToolStripMenuItem;
		private ToolStripMenuItem iTToolStripMenuItem;
		private ToolStripMenuItem fMToolStripMenuItem;
		private ToolStripMenuItem KH1_export_ToolStripMenuItem;
		private ToolStripMenuItem texAnimEnableToolStripMenuItem;
		private ToolStripMenuItem check_gtf_ToolStripMenuItem;
		private ToolStripMenuItem check_sound_ToolStripMenuItem;
		private ToolStripMenuItem soundDataToolStripMenuItem;
		private ToolStripMenuItem folder_verify_ToolStripMenuItem;
		private SaveData saveData;


		/// <summary>
		/// The single shared form: set by the first createInstance call and returned by Instance,
		/// null until then.
		/// </summary>
		private static KH1Form theInstance = null;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem 画面解像度ToolStripMenuItem;
		private ToolStripMenuItem w512x416ToolStripMenuItem;
		private ImgView.ImgView2 imgView22;
		private DockPanelManager.FrameForm frameForm5;
		private ToolStripMenuItem デバッグToolStripMenuItem;
        private DockPanelManager.FrameForm frameForm1;
        private DockPanelManager.FrameForm frameForm2;
		private DockPanelManager.FrameForm frameForm3;
		private ResourceView.KH1ViewControl KH1ViewControl1;
		private MenuStrip menuStrip2;
		private ToolStripMenuItem originalToolStripMenuItem;
		private ToolStripMenuItem SaveDataToolStripMenuItem;
		private ToolStripMenuItem 設定ToolStripMenuItem;
		private ToolStripMenuItem リソース読込み方法ToolStripMenuItem;
		private ToolStripMenuItem local_to_server;
		private ToolStripMenuItem only_local;
        private ToolStripMenuItem image_mode;
		private ToolStripMenuItem 言語切替ToolStripMenuItem;
		private ToolStripMenuItem japaneseToolStripMenuItem;
		private ToolStripMenuItem unitedStatesToolStripMenuItem;
		private ToolStripMenuItem franceToolStripMenuItem;
		private ToolStripMenuItem germanyToolStripMenuItem;
		private ToolStripMenuItem unitedKingdomToolStripMenuItem;
		private ToolStripMenuItem spainToolStripMenuItem;
		private ToolStripMenuItem italyToolStripMenuItem;
		private ToolStripMenuItem portuguese_br_ToolStripMenuItem;
		private ToolStripMenuItem spanish_la_ToolStripMenuItem;

		/// <summary>
		/// Starts null; DisposeComponents disposes it only once it has been set.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private void DisposeComponents()
		{
			if (components != null)
				components.Dispose();
			
		}

		/// <summary>
		/// With disposing true, the components go first and base.Dispose(true) sits in finally, so
		/// the base form is torn down even if that throws. A finalizer call (false) touches no
		/// managed members and goes straight to the base.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Restores the resource-load mode saved in Setting.txt; with no file nothing is checked.
		/// </summary>
		public unsafe KH1Form(Ixnezo.AppInterface* _app)
		{
			app = _app;
			// Must run before the switch, because the mode handlers set CheckState on menu items
			// that InitializeComponent creates; calling them earlier would hit null fields.
			InitializeComponent();
			// Only the first line of the file counts. The handlers get a null sender, so restoring
			// the mode shows no restart warning, yet each still rewrites Setting.txt with the code
			// it just read. A missing file, an empty first line or any other text such as "#2"
			// matches no case.
			switch (read_setting_file("C:\\hd28\\\\Setting.txt"))
			{
				case "#0": local_to_server_Click(null, null); break;
				case "#1": only_local_Click(null, null); break;
				case "#3": image_mode_Click(null, null); break;
			}
		}

		/// <summary>
		/// Builds the controls and wires the Click handlers. frameForm3 (KH1ViewControl1) and
		/// frameForm1 (imgView22) go into the dock panel's FormList, both hidden with a right-dock
		/// hint. menuStrip2 sits at y 26 with height 26, so the dock panel starts at y 52, and its
		/// height of 372 fills the 424-pixel client area (52 + 372). menuStrip2 is also handed to
		/// the base as ExtraMenu. The two SetChildIndex calls leave dockPanelEx1 at index 0 and
		/// menuStrip2 at 1. Layout is suspended throughout, so it is computed once at the end. The
		/// sound-off item starts checked.
		/// </summary>
		private void InitializeComponent()
		{
			this.imgView22 = new ImgView.ImgView2();
			this.frameForm1 = new DockPanelManager.FrameForm();
			this.menuStrip2 = new System.Windows.Forms.MenuStrip();
			this.画面解像度ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.originalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.デバッグToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			SaveDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CashSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sound_load_off_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.EventResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.リソース読込み方法ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.local_to_server = new System.Windows.Forms.ToolStripMenuItem();
			this.only_local = new System.Windows.Forms.ToolStripMenuItem();
			this.image_mode = new System.Windows.Forms.ToolStripMenuItem();
			this.言語切替ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.japaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.unitedStatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.franceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.germanyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.unitedKingdomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.spainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.italyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.portuguese_br_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.spanish_la_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.frameForm3 = new DockPanelManager.FrameForm();
			this.KH1ViewControl1 = new ResourceView.KH1ViewControl();
			check_gtf_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			check_sound_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			KH1_export_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			texAnimEnableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			jPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			uSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			uKToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			fRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			gRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			sPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			iTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			fMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			soundDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			folder_verify_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip2.SuspendLayout();
			base.SuspendLayout();
			base.dockPanelEx1.FormList.Add(this.frameForm3);
			base.dockPanelEx1.FormList.Add(this.frameForm1);
			//dockPanelEx1
			dockPanelEx1.Location = new System.Drawing.Point(0, 52);
			dockPanelEx1.Size = new System.Drawing.Size(571, 372);
			//imgView
			this.imgView22.Name = "ImgView2";
			//frame1
			this.frameForm1.ClientSize = new System.Drawing.Size(292, 271);
			this.frameForm1.ContentPanel = this.imgView22;
			this.frameForm1.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
			this.frameForm1.DockPanel = null;
			this.frameForm1.DockState = WeifenLuo.WinFormsUI.Docking.DockState.Unknown;
			this.frameForm1.FloatPane = null;
			this.frameForm1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.frameForm1.HideOnClose = true;
			this.frameForm1.IsFloat = false;
			this.frameForm1.IsHidden = true;
			this.frameForm1.Location = new System.Drawing.Point(150, 150);
			this.frameForm1.Name = "FrameForm";
			this.frameForm1.OriginalSize = new System.Drawing.Size(0, 0);
			this.frameForm1.Pane = null;
			this.frameForm1.PanelPane = null;
			this.frameForm1.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
			this.frameForm1.TabText = "テクスチャ";
			this.frameForm1.Visible = false;
			this.frameForm1.VisibleState = WeifenLuo.WinFormsUI.Docking.DockState.Unknown;
			//menu2
			this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.画面解像度ToolStripMenuItem,
            this.デバッグToolStripMenuItem,
            this.設定ToolStripMenuItem});
			this.menuStrip2.Location = new System.Drawing.Point(0, 26);
			this.menuStrip2.Name = "menuStrip2";
			this.menuStrip2.Size = new System.Drawing.Size(571, 26);
			this.menuStrip2.TabIndex = 2;
			this.menuStrip2.Text = "menuStrip2";
			this.画面解像度ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.originalToolStripMenuItem});
			this.画面解像度ToolStripMenuItem.Name = "画面解像度ToolStripMenuItem";
			this.画面解像度ToolStripMenuItem.Size = new System.Drawing.Size(80, 22);
			this.画面解像度ToolStripMenuItem.Text = "画面解像度";
			this.originalToolStripMenuItem.Name = "originalToolStripMenuItem";
			this.originalToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.originalToolStripMenuItem.Text = "512x384(PS2)";
			this.originalToolStripMenuItem.Click += new System.EventHandler(this.originalToolStripMenuItem_Click);
			this.デバッグToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            SaveDataToolStripMenuItem,
            this.CashSaveToolStripMenuItem,
            this.sound_load_off_ToolStripMenuItem,
            this.EventResourceToolStripMenuItem,
            this.soundDataToolStripMenuItem,
			this.folder_verify_ToolStripMenuItem});
			this.デバッグToolStripMenuItem.Name = "デバッグToolStripMenuItem";
			this.デバッグToolStripMenuItem.Size = new System.Drawing.Size(68, 22);
			this.デバッグToolStripMenuItem.Text = "デバッグ";
			SaveDataToolStripMenuItem.Name = "SaveDataToolStripMenuItem";
			SaveDataToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			SaveDataToolStripMenuItem.Text = "セーブデータダウンロード";
			SaveDataToolStripMenuItem.Click += new System.EventHandler(this.SaveDataToolStripMenuItem_Click);
			this.CashSaveToolStripMenuItem.Name = "CashSaveToolStripMenuItem";
			this.CashSaveToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.CashSaveToolStripMenuItem.Text = "キャッシュセーブ";
			this.CashSaveToolStripMenuItem.Click += new System.EventHandler(this.CashSaveToolStripMenuItem_Click);
			this.sound_load_off_ToolStripMenuItem.Checked = true;
			this.sound_load_off_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.sound_load_off_ToolStripMenuItem.Name = "sound_load_off_ToolStripMenuItem";
			this.sound_load_off_ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.sound_load_off_ToolStripMenuItem.Text = "サウンドOFF";
			this.sound_load_off_ToolStripMenuItem.Click += new System.EventHandler(this.sound_load_off_ToolStripMenuItem_Click);
			this.EventResourceToolStripMenuItem.Name = "EventResourceToolStripMenuItem";
			this.EventResourceToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.EventResourceToolStripMenuItem.Text = "イベントデータのエクスポート";
			this.EventResourceToolStripMenuItem.Click += new System.EventHandler(this.EventResourceToolStripMenuItem_Click);
			this.設定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.リソース読込み方法ToolStripMenuItem,
            this.言語切替ToolStripMenuItem});
			this.設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
			this.設定ToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
			this.設定ToolStripMenuItem.Text = "設定";
			this.リソース読込み方法ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.local_to_server,
            this.only_local,
            this.image_mode});
			this.リソース読込み方法ToolStripMenuItem.Name = "リソース読込み方法ToolStripMenuItem";
			this.リソース読込み方法ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.リソース読込み方法ToolStripMenuItem.Text = "リソース読込み方法";
			this.local_to_server.Name = "local_to_server";
			this.local_to_server.Size = new System.Drawing.Size(184, 22);
			this.local_to_server.Text = "ローカル→サーバー";
			this.local_to_server.Click += new System.EventHandler(this.local_to_server_Click);
			this.only_local.Name = "only_local";
			this.only_local.Size = new System.Drawing.Size(184, 22);
			this.only_local.Text = "ローカル";
			this.only_local.Click += new System.EventHandler(this.only_local_Click);
			this.image_mode.Name = "image_mode";
			this.image_mode.Size = new System.Drawing.Size(184, 22);
			this.image_mode.Text = "パッケージイメージ";
			this.image_mode.Click += new System.EventHandler(this.image_mode_Click);
			this.言語切替ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.japaneseToolStripMenuItem,
            this.unitedStatesToolStripMenuItem,
            this.franceToolStripMenuItem,
            this.germanyToolStripMenuItem,
            this.unitedKingdomToolStripMenuItem,
            this.spainToolStripMenuItem,
            this.italyToolStripMenuItem,
			this.portuguese_br_ToolStripMenuItem,
			this.spanish_la_ToolStripMenuItem});
			this.言語切替ToolStripMenuItem.Name = "言語切替ToolStripMenuItem";
			this.言語切替ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.言語切替ToolStripMenuItem.Text = "言語切替";
			this.japaneseToolStripMenuItem.Name = "japaneseToolStripMenuItem";
			this.japaneseToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.japaneseToolStripMenuItem.Text = "japanese";
			this.japaneseToolStripMenuItem.Click += new System.EventHandler(this.japaneseToolStripMenuItem_Click);
			this.unitedStatesToolStripMenuItem.Name = "unitedStatesToolStripMenuItem";
			this.unitedStatesToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.unitedStatesToolStripMenuItem.Text = "unitedStates";
			this.unitedStatesToolStripMenuItem.Click += new System.EventHandler(this.unitedStatesToolStripMenuItem_Click);
			this.franceToolStripMenuItem.Name = "franceToolStripMenuItem";
			this.franceToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.franceToolStripMenuItem.Text = "france";
			this.franceToolStripMenuItem.Click += new System.EventHandler(this.franceToolStripMenuItem_Click);
			this.germanyToolStripMenuItem.Name = "germanyToolStripMenuItem";
			this.germanyToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.germanyToolStripMenuItem.Text = "germany";
			this.germanyToolStripMenuItem.Click += new System.EventHandler(this.germanyToolStripMenuItem_Click);
			this.unitedKingdomToolStripMenuItem.Name = "unitedKingdomToolStripMenuItem";
			this.unitedKingdomToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.unitedKingdomToolStripMenuItem.Text = "unitedKingdom";
			this.unitedKingdomToolStripMenuItem.Click += new System.EventHandler(this.unitedKingdomToolStripMenuItem_Click);
			this.spainToolStripMenuItem.Name = "spainToolStripMenuItem";
			this.spainToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.spainToolStripMenuItem.Text = "spain";
			this.spainToolStripMenuItem.Click += new System.EventHandler(this.spainToolStripMenuItem_Click);
			this.italyToolStripMenuItem.Name = "italyToolStripMenuItem";
			this.italyToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.italyToolStripMenuItem.Text = "italy";
			this.italyToolStripMenuItem.Click += new System.EventHandler(this.italyToolStripMenuItem_Click);
			this.portuguese_br_ToolStripMenuItem.Name = "portuguese_br_ToolStripMenuItem";
			this.portuguese_br_ToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.portuguese_br_ToolStripMenuItem.Text = "Portuguese[br]";
			this.portuguese_br_ToolStripMenuItem.Click += new System.EventHandler(this.portuguese_br_ToolStripMenuItem_Click);
			this.spanish_la_ToolStripMenuItem.Name = "spanish_la_ToolStripMenuItem";
			this.spanish_la_ToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.spanish_la_ToolStripMenuItem.Text = "Spanish[la]";
			this.spanish_la_ToolStripMenuItem.Click += new System.EventHandler(this.spanish_la_ToolStripMenuItem_Click);
			//frame3
			this.frameForm3.ClientSize = new System.Drawing.Size(292, 271);
			this.frameForm3.ContentPanel = this.KH1ViewControl1;
			this.frameForm3.DockPanel = null;
			this.frameForm3.DockState = WeifenLuo.WinFormsUI.Docking.DockState.Unknown;
			this.frameForm3.FloatPane = null;
			this.frameForm3.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.frameForm3.HideOnClose = true;
			this.frameForm3.IsFloat = false;
			this.frameForm3.IsHidden = true;
			this.frameForm3.Location = new System.Drawing.Point(25, 25);
			this.frameForm3.Name = "FrameForm";
			this.frameForm3.OriginalSize = new System.Drawing.Size(0, 0);
			this.frameForm3.Pane = null;
			this.frameForm3.PanelPane = null;
			this.frameForm3.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
			this.frameForm3.TabText = "リソース";
			this.frameForm3.Visible = false;
			this.frameForm3.VisibleState = WeifenLuo.WinFormsUI.Docking.DockState.Unknown;
			//ResourceView
			this.KH1ViewControl1.Name = "ResourceViewControl";
			// 
			// check_gtf_ToolStripMenuItem
			// 
			check_gtf_ToolStripMenuItem.Name = "check_gtf_ToolStripMenuItem";
			check_gtf_ToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// check_sound_ToolStripMenuItem
			// 
			check_sound_ToolStripMenuItem.Name = "check_sound_ToolStripMenuItem";
			check_sound_ToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// KH1_export_ToolStripMenuItem
			// 
			KH1_export_ToolStripMenuItem.Name = "KH1_export_ToolStripMenuItem";
			KH1_export_ToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// texAnimEnableToolStripMenuItem
			// 
			texAnimEnableToolStripMenuItem.Name = "texAnimEnableToolStripMenuItem";
			texAnimEnableToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// jPToolStripMenuItem
			// 
			jPToolStripMenuItem.Name = "jPToolStripMenuItem";
			jPToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// uSToolStripMenuItem
			// 
			uSToolStripMenuItem.Name = "uSToolStripMenuItem";
			uSToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// uKToolStripMenuItem
			// 
			uKToolStripMenuItem.Name = "uKToolStripMenuItem";
			uKToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// fRToolStripMenuItem
			// 
			fRToolStripMenuItem.Name = "fRToolStripMenuItem";
			fRToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// gRToolStripMenuItem
			// 
			gRToolStripMenuItem.Name = "gRToolStripMenuItem";
			gRToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// sPToolStripMenuItem
			// 
			sPToolStripMenuItem.Name = "sPToolStripMenuItem";
			sPToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// iTToolStripMenuItem
			// 
			iTToolStripMenuItem.Name = "iTToolStripMenuItem";
			iTToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// fMToolStripMenuItem
			// 
			fMToolStripMenuItem.Name = "fMToolStripMenuItem";
			fMToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			//
			//soundDataToolStripMenuItem
			//
			soundDataToolStripMenuItem.Name = "soundDataToolStripMenuItem";
            soundDataToolStripMenuItem.Size = new System.Drawing.Size(244,22);
			soundDataToolStripMenuItem.Text = "サウンドファイル統合化";
            soundDataToolStripMenuItem.Click += new System.EventHandler(this.soundDataToolStripMenuItem_Click);
			//
			//folder_verify_ToolStripMenuItem
			//
			folder_verify_ToolStripMenuItem.Name = "folder_verify_ToolStripMenuItem";
			folder_verify_ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			folder_verify_ToolStripMenuItem.Text = "BINファイル比較";
			folder_verify_ToolStripMenuItem.Click += new System.EventHandler(this.folder_verify_ToolStripMenuItem_Click);
			//
			// KH1Form
			//
			base.ClientSize = new System.Drawing.Size(571, 424);
			base.Controls.Add(this.menuStrip2);
			base.ExtraMenu = this.menuStrip2;
			base.Name = "KH1Form";
			this.Text = "Kingdom Hearts Final Mix -HD-";
			base.Controls.SetChildIndex(this.menuStrip2, 0);
			base.Controls.SetChildIndex(base.dockPanelEx1, 0);
			this.menuStrip2.ResumeLayout(false);
			this.menuStrip2.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();


		}

		/// <summary>
		/// Builds the form on the first call only. Later calls ignore _app and return that first
		/// form, whose app pointer stays as first given.
		/// </summary>
		public static unsafe KH1Form createInstance(Ixnezo.AppInterface* _app)
		{
			if(theInstance == null)
			{
				theInstance = new KH1Form(_app);
			}
			return theInstance;
		}
		/// <summary>
		/// Returns null until createInstance has run.
		/// </summary>
		public static KH1Form Instance
		{
			get
			{
				return theInstance;
			}
		}
		
		/// <summary>
		/// BaseForm hook; calls Module1.bvx and then Module1.bwh, in that order.
		/// </summary>
		protected override void destroyDevices()
		{
			Module1.bvx();
			Module1.bwh();
		}
		/// <summary>
		/// BaseForm hook; passes the new width and height unchanged to Module1.bvz.
		/// </summary>
		protected override void resizeApp(int width, int height)
		{
			Module1.bvz(width, height);
		}
		/// <summary>
		/// Requests 512 by 384, the same size as originalToolStripMenuItem_Click.
		/// </summary>
		private void w512x416ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			resizeWindow(512, 384);
		}

		/// <summary>
		/// Handler of the 512x384(PS2) item under 画面解像度; hands 512 by 384 to resizeWindow.
		/// </summary>
		private void originalToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			resizeWindow(512, 384);
		}
		private void diskimageToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}



		/// <summary>
		/// Maps the path onto the startup drive, then returns the file's first line. It returns
		/// null when the file does not exist or is empty, and ignores any later lines.
		/// </summary>
		private string read_setting_file(string path)
		{
			path = exchange_draive(path);
			string text = null;
			if(File.Exists(path))
			{
				StreamReader sr = new StreamReader(path);

				text = sr.ReadLine();

				sr.Close();
			}
			return text;
		}
		/// <summary>
		/// Maps name onto the startup drive and replaces the whole file with value plus a line
		/// break. StreamWriter creates the file but not a missing hd28 folder, in which case it
		/// throws DirectoryNotFoundException.
		/// </summary>
		private void write_setting_file(string name, string value)
		{
			name = exchange_draive(name);

			StreamWriter sw = new StreamWriter(name);

			sw.WriteLine(value);

			sw.Close();
		}
		/// <summary>
		/// Exchanges the drive of path ("C:\\...") for the root of the folder the program runs from.
		/// </summary>
		private string exchange_draive(string path)
		{
			// Worked example: with the program started from D:\tools\bin, GetPathRoot gives "D:\",
			// and Substring(3) drops "C:\" from "C:\hd28\\Setting.txt", giving
			// "D:\hd28\\Setting.txt". The first three characters are dropped whatever they are,
			// and a path shorter than three characters throws.
			return Path.GetPathRoot(Application.StartupPath) + path.Substring(3);
		}
		/// <summary>
		/// Writes the language code beside Setting.txt, for the engine to read at start.
		/// </summary>
		private void OutputLanguageType(int type)
		{
			// Codes the language handlers pass: 0 japanese, 1 unitedStates, 2 unitedKingdom, 3
			// germany, 4 france, 5 spain, 6 italy, 8 Portuguese[br], 9 Spanish[la]; no item writes
			// 7. The constructor reads only Setting.txt, so no language item is checked at start.
			write_setting_file("C:\\hd28\\\\Language.txt", type.ToString());
		}
		/// <summary>
		/// Checks this mode and unchecks the other two by hand, so exactly one of the three is
		/// checked. A real click (non-null sender) shows the restart warning, but the constructor's
		/// null call does not. Then "#0" is written as the whole of Setting.txt.
		/// </summary>
		private void local_to_server_Click(object sender, System.EventArgs e)
		{
			this.local_to_server.CheckState = System.Windows.Forms.CheckState.Checked;
			this.only_local.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.image_mode.CheckState = System.Windows.Forms.CheckState.Unchecked;

			if(sender != null)
			{
				MessageBox.Show("Completion: 動作モードを変更した場合、リソースアクセスが正しく行えない可能性があります。\n再起動をお勧めします。","ﾒｯｾｰｼﾞ");
			}
			write_setting_file("C:\\hd28\\\\Setting.txt","#0");
		}
		/// <summary>
		/// Same pattern as local_to_server_Click, storing "#1".
		/// </summary>
		private void only_local_Click(object sender, System.EventArgs e)
		{
			this.local_to_server.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.only_local.CheckState = System.Windows.Forms.CheckState.Checked;
            this.image_mode.CheckState = System.Windows.Forms.CheckState.Unchecked;

			if(sender != null)
			{
				MessageBox.Show("Completion: 動作モードを変更した場合、リソースアクセスが正しく行えない可能性があります。\n再起動をお勧めします。","ﾒｯｾｰｼﾞ");
			}
			write_setting_file("C:\\hd28\\\\Setting.txt","#1");
		}

        /// <summary>
        /// Same pattern, storing "#3", which the constructor's switch matches; no handler writes
        /// "#2".
        /// </summary>
        private void image_mode_Click(object sender, System.EventArgs e)
        {
            this.local_to_server.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.only_local.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.image_mode.CheckState = System.Windows.Forms.CheckState.Checked;

            if (sender != null)
            {
                MessageBox.Show("Completion: 動作モードを変更した場合、リソースアクセスが正しく行えない可能性があります。\n再起動をお勧めします。", "ﾒｯｾｰｼﾞ");
            }
            write_setting_file("C:\\hd28\\\\Setting.txt", "#3");
        }

		/// <summary>
		/// Writes dSize bytes from buff to the file at path through Module1: bui opens it with the
		/// flags 0x8101 and 0x180 as given, buk writes, and buj closes. Returns 0 when bui gives -1
		/// and 1 otherwise, so the 1 rests on the open alone.
		/// </summary>
		private int indexFileWrite(sbyte* path, byte* buff, int dSize)
		{
			int fd = Module1.bui( path, 0x8101, 0x180 );
			if( fd == -1 )
			{
					return 0;
			}
			Module1.buk( fd, buff, dSize );
			Module1.buj( fd );
			return 1;
		}

	

		/// <summary>
		/// Each of the nine language handlers checks its own item, unchecks the other eight and
		/// writes its code. Adding a language means adding an uncheck line to every handler.
		/// </summary>
		private void japaneseToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			OutputLanguageType(0);
		}

		private void unitedStatesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			OutputLanguageType(1);
		}

		private void franceToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			// France writes 4 and germany 3, so the codes do not follow the menu order.
			OutputLanguageType(4);
		}

		private void germanyToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			OutputLanguageType(3);
		}

		private void unitedKingdomToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			OutputLanguageType(2);
		}

		private void spainToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			OutputLanguageType(5);
		}

		private void italyToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			OutputLanguageType(6);
		}

		private void portuguese_br_ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			OutputLanguageType(8);
		}

		private void spanish_la_ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.japaneseToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedStatesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.franceToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.germanyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.unitedKingdomToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spainToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.italyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.portuguese_br_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.spanish_la_ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			OutputLanguageType(9);
		}

		/// <summary>
		/// Shows the message once Module1.CashSave returns.
		/// </summary>
		private void CashSaveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            Module1.CashSave();
			MessageBox.Show("キャッシュセーブしました。","ﾒｯｾｰｼﾞ");
		}

		/// <summary>
		/// Takes the save data from the development server and writes it to the hd28 folder.
		/// </summary>
		private void SaveDataToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// When FileServer.Get returns null, result stays 0 and control goes straight to the
			// failure message without touching the disk.
			byte[] data = FileServer.Get("savedata.bin");
			int result = 0;
			if (data != null)
			{
				// The using block disposes the UnicodeToAnsi after the write, so the pointer from
				// op_Implicit is used only inside it.
				using (UnicodeToAnsi path = new UnicodeToAnsi(exchange_draive("C:\\hd28\\\\savedata.bin")))
				{
					// fixed pins data so the garbage collector cannot move it while the native
					// write reads from buff. For an empty array C# yields a null pointer, which is
					// passed with size 0.
					fixed (byte* buff = data)
					{
						result = indexFileWrite(path.op_Implicit(), buff, data.Length);
					}
				}
			}
			// result is 1 only when indexFileWrite opened the file.
			if (result == 1)
			{
				MessageBox.Show("セーブデータをダウンロードしました。","ﾒｯｾｰｼﾞ");
			}
			else
			{
				MessageBox.Show("セーブデータをダウンロードできませんでした。","ﾒｯｾｰｼﾞ");
			}
		}

		private void sound_load_off_ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Flips the check first and sends the new state, so from the initial checked state the
			// first click passes false.
			this.sound_load_off_ToolStripMenuItem.Checked = !this.sound_load_off_ToolStripMenuItem.Checked;
			Module1.SoundLoadOff(this.sound_load_off_ToolStripMenuItem.Checked);
		}

		/// <summary>
		/// Same shape as CashSaveToolStripMenuItem_Click: one Module1 call, then a fixed message
		/// once it returns.
		/// </summary>
		private void EventResourceToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Module1.EventResourceExport();
			MessageBox.Show("イベントデータをエクスポートしました。","ﾒｯｾｰｼﾞ");
		}

		private void soundDataToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// One Module1 call, then a fixed message, as in the other debug items.
			Module1.SoundDataIntegrate();
			MessageBox.Show("サウンドファイルを統合化しました。","ﾒｯｾｰｼﾞ");
		}

		private void folder_verify_ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// One Module1 call, then a fixed message, as in the other debug items.
			Module1.FolderVerify();
			MessageBox.Show("BINファイルを比較しました。","ﾒｯｾｰｼﾞ");
		}
	}
}
