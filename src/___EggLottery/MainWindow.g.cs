#pragma warning disable 1591

namespace EggLottery {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            ((MainWindow)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
            ((MainWindow)(target)).Closed += new System.EventHandler(this.Window_Closed);
            ((MainWindow)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
            return;
            case 34:
            this.barManager = ((DevExpress.Xpf.Bars.BarManager)(target));
            return;
            case 35:
            this.bFileNew = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileNew.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileNew_ItemClick);
            return;
            case 36:
            this.bFileOpen = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileOpen.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileOpen_ItemClick);
            return;
            case 37:
            this.bFileSave = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileSave.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileSave_ItemClick);
            return;
            case 38:
            this.bFileStart = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileStart.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileStart_ItemClick);
            return;
            case 39:
            this.bFileAdvancedPrize = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileAdvancedPrize.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileAdvancedPrize_ItemClick);
            return;
            case 40:
            this.bFileRecord = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileRecord.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileRecord_ItemClick);
            return;
            case 41:
            this.bFilePassword = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFilePassword.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFilePassword_ItemClick);
            return;
            case 42:
            this.bFileSamples = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileSamples.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileSamples_ItemClick);
            return;
            case 43:
            this.bFileVouchers = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileVouchers.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileVouchers_ItemClick);
            return;
            case 44:
            this.bFileExit = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bFileExit.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bFileExit_ItemClick);
            return;
            case 45:
            this.bToolsReset = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bToolsReset.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bToolsReset_ItemClick);
            return;
            case 46:
            this.bToolsMove = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bToolsMove.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bToolsMove_ItemClick);
            return;
            case 47:
            this.bToolsRotate = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bToolsRotate.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bToolsRotate_ItemClick);
            return;
            case 48:
            this.bToolsZoomIn = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bToolsZoomIn.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bToolsZoomIn_ItemClick);
            return;
            case 49:
            this.bToolsZoomOut = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bToolsZoomOut.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bToolsZoomOut_ItemClick);
            return;
            case 50:
            this.bToolsOptions = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bToolsOptions.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bToolsOptions_ItemClick);
            return;
            case 51:
            this.bToolsOptionSpecial = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bToolsOptionSpecial.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bToolsOptionSpecial_ItemClick);
            return;
            case 52:
            this.bHelpContents = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bHelpContents.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bHelpContents_ItemClick);
            return;
            case 53:
            this.bHelpPurchase = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bHelpPurchase.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bHelpPurchase_ItemClick);
            return;
            case 54:
            this.bHelpActivate = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bHelpActivate.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bHelpActivate_ItemClick);
            return;
            case 55:
            this.bHelpWeb = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bHelpWeb.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bHelpWeb_ItemClick);
            return;
            case 56:
            this.bHelpAbout = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bHelpAbout.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bHelpAbout_ItemClick);
            return;
            case 57:
            this.bPrizeAdd = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bPrizeAdd.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bPrizeAdd_ItemClick);
            return;
            case 58:
            this.bPrizeDelete = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bPrizeDelete.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bPrizeDelete_ItemClick);
            return;
            case 59:
            this.bPrizeCopy = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bPrizeCopy.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bPrizeCopy_ItemClick);
            return;
            case 60:
            this.bPrizeUp = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bPrizeUp.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bPrizeUp_ItemClick);
            return;
            case 61:
            this.bPrizeDown = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bPrizeDown.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bPrizeDown_ItemClick);
            return;
            case 62:
            this.bPrizeHelp = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bPrizeHelp.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bPrizeHelp_ItemClick);
            return;
            case 63:
            this.bTextAdd = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bTextAdd.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bTextAdd_ItemClick);
            return;
            case 64:
            this.bTextDelete = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bTextDelete.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bTexteDelete_ItemClick);
            return;
            case 65:
            this.bTextCopy = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bTextCopy.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bTexteCopy_ItemClick);
            return;
            case 66:
            this.bTextUp = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bTextUp.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bTextUp_ItemClick);
            return;
            case 67:
            this.bTextDown = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bTextDown.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bTextDown_ItemClick);
            return;
            case 68:
            this.bTextMove = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bTextMove.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bTextMove_ItemClick);
            return;
            case 69:
            this.bTextRotate = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bTextRotate.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bTextRotate_ItemClick);
            return;
            case 70:
            this.bEggAdd = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bEggAdd.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bEggAdd_ItemClick);
            return;
            case 71:
            this.bEggDelete = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bEggDelete.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bEggDelete_ItemClick);
            return;
            case 72:
            this.bEggCopy = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bEggCopy.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bEggCopy_ItemClick);
            return;
            case 73:
            this.bEggUp = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bEggUp.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bEggUp_ItemClick);
            return;
            case 74:
            this.bEggDown = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bEggDown.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bEggDown_ItemClick);
            return;
            case 75:
            this.bEggMove = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.bEggMove.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bEggMove_ItemClick);
            return;
            case 76:
            this.ContextMenuButtonItemCut = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            return;
            case 77:
            this.ContextMenuButtonItemCopy = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            return;
            case 78:
            this.ContextMenuButtonItemPaste = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            return;
            case 79:
            this.bStatusPromptIcon = ((DevExpress.Xpf.Bars.BarStaticItem)(target));
            return;
            case 80:
            this.bStatusGeneral = ((DevExpress.Xpf.Bars.BarStaticItem)(target));
            return;
            case 81:
            this.bStatusZoomIcon = ((DevExpress.Xpf.Bars.BarStaticItem)(target));
            return;
            case 82:
            this.bScaleSlider = ((DevExpress.Xpf.Bars.BarEditItem)(target));
            return;
            case 83:
            this.bZoomPercent = ((DevExpress.Xpf.Bars.BarStaticItem)(target));
            return;
            case 84:
            this.barButtonNewVersion = ((DevExpress.Xpf.Bars.BarButtonItem)(target));
            this.barButtonNewVersion.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.BarButtonNewVersion_ItemClick);
            return;
            case 85:
            this.bSiteLink = ((DevExpress.Xpf.Bars.BarStaticItem)(target));
            this.bSiteLink.ItemClick += new DevExpress.Xpf.Bars.ItemClickEventHandler(this.bHelpWeb_ItemClick);
            return;
            case 86:
            this.bsFile = ((DevExpress.Xpf.Bars.BarSubItem)(target));
            return;
            case 87:
            this.bsTools = ((DevExpress.Xpf.Bars.BarSubItem)(target));
            return;
            case 88:
            this.bsHelp = ((DevExpress.Xpf.Bars.BarSubItem)(target));
            return;
            case 89:
            this.MainMenu = ((DevExpress.Xpf.Bars.Bar)(target));
            return;
            case 90:
            this.MainToolbar = ((DevExpress.Xpf.Bars.Bar)(target));
            return;
            case 91:
            this.barStatus = ((DevExpress.Xpf.Bars.Bar)(target));
            return;
            case 92:
            this.barPrize = ((DevExpress.Xpf.Bars.Bar)(target));
            return;
            case 93:
            this.barText = ((DevExpress.Xpf.Bars.Bar)(target));
            return;
            case 94:
            this.barEgg = ((DevExpress.Xpf.Bars.Bar)(target));
            return;
            case 95:
            this.dockLayoutManager = ((DevExpress.Xpf.Docking.DockLayoutManager)(target));
            return;
            case 96:
            this.pgTop = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 97:
            this.panMode = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 98:
            this.imgMode = ((System.Windows.Controls.Image)(target));
            return;
            case 99:
            this.panXAxis = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 100:
            this.tbeXAxis = ((DevExpress.Xpf.Editors.TrackBarEdit)(target));
            this.tbeXAxis.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.tbeXAxis_EditValueChanged);
            return;
            case 101:
            this.pgBottom = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 102:
            this.panYAxis = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 103:
            this.tbeYAxis = ((DevExpress.Xpf.Editors.TrackBarEdit)(target));
            this.tbeYAxis.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.tbeYAxis_EditValueChanged);
            return;
            case 104:
            this.panEgg = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 105:
            this.svwImage = ((System.Windows.Controls.ScrollViewer)(target));
            return;
            case 106:
            this.cvBack = ((System.Windows.Controls.Canvas)(target));
            return;
            case 107:
            this.imgBack = ((System.Windows.Controls.Image)(target));
            return;
            case 108:
            this.imgCuiziPreview = ((System.Windows.Controls.Image)(target));
            return;
            case 109:
            this.canvasScale = ((System.Windows.Media.ScaleTransform)(target));
            return;
            case 110:
            this.groupProperity = ((DevExpress.Xpf.Docking.LayoutGroup)(target));
            return;
            case 111:
            this.tabGroup = ((DevExpress.Xpf.Docking.TabbedGroup)(target));
            this.tabGroup.SelectedItemChanged += new DevExpress.Xpf.Docking.Base.SelectedItemChangedEventHandler(this.tabGroup_SelectedItemChanged);
            return;
            case 112:
            this.panelEgg = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 113:
            this.gridEgg = ((DevExpress.Xpf.Grid.GridControl)(target));
            this.gridEgg.CurrentItemChanged += new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.gridEgg_CurrentItemChanged);
            return;
            case 114:
            this.colEggID = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 115:
            this.colEggWidth = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 116:
            this.colEggHeight = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 117:
            this.colEggLeft = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 118:
            this.colEggTop = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 119:
            this.colEggColor = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 120:
            this.tvEgg = ((DevExpress.Xpf.Grid.TableView)(target));
            return;
            case 121:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.ContextMenuPasteCanExecute);
            return;
            case 122:
            this.panelPrize = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 123:
            this.gridPrize = ((DevExpress.Xpf.Grid.GridControl)(target));
            this.gridPrize.CurrentItemChanged += new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.gridPrize_CurrentItemChanged);
            return;
            case 124:
            this.colPrizeID = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 125:
            this.colPrizeName = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 126:
            this.colPrizeRatio = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 127:
            this.colPrizeQuota = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 128:
            this.sumPrizeRatio = ((DevExpress.Xpf.Grid.GridSummaryItem)(target));
            return;
            case 129:
            this.tvPrize = ((DevExpress.Xpf.Grid.TableView)(target));
            return;
            case 130:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.ContextMenuPasteCanExecute);
            return;
            case 131:
            this.panelBackground = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 132:
            this.chkFullScreen = ((DevExpress.Xpf.Editors.CheckEdit)(target));
            this.chkFullScreen.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.chkFullScreen_EditValueChanged);
            return;
            case 133:
            this.sptWindowLeft = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptWindowLeft.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 134:
            this.sptWindowTop = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptWindowTop.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 135:
            this.sptWindowWidth = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptWindowWidth.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 136:
            this.sptWindowHeight = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptWindowHeight.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 137:
            this.cmdApplyCanvasSize = ((System.Windows.Controls.Button)(target));
            this.cmdApplyCanvasSize.Click += new System.Windows.RoutedEventHandler(this.cmdApplyCanvasSize_Click);
            return;
            case 138:
            this.BackColor = ((DevExpress.Xpf.Editors.PopupColorEdit)(target));
            this.BackColor.ColorChanged += new System.Windows.RoutedEventHandler(this.BackColor_ColorChanged);
            return;
            case 139:
            this.cmdBackPicture = ((System.Windows.Controls.Button)(target));
            this.cmdBackPicture.Click += new System.Windows.RoutedEventHandler(this.cmdBackPicture_Click);
            return;
            case 140:
            this.cmdDeletePicture = ((System.Windows.Controls.Button)(target));
            this.cmdDeletePicture.Click += new System.Windows.RoutedEventHandler(this.cmdDeletePicture_Click);
            return;
            case 141:
            this.cmdBackVideo = ((System.Windows.Controls.Button)(target));
            this.cmdBackVideo.Click += new System.Windows.RoutedEventHandler(this.cmdBackVideo_Click);
            return;
            case 142:
            this.cmdDeleteVideo = ((System.Windows.Controls.Button)(target));
            this.cmdDeleteVideo.Click += new System.Windows.RoutedEventHandler(this.cmdDeleteVideo_Click);
            return;
            case 143:
            this.sptVideoWidth = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptVideoWidth.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 144:
            this.sptVideoHeight = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptVideoHeight.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 145:
            this.sptVideoLeft = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptVideoLeft.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 146:
            this.sptVideoTop = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptVideoTop.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 147:
            this.cmdApplyVideoSize = ((System.Windows.Controls.Button)(target));
            this.cmdApplyVideoSize.Click += new System.Windows.RoutedEventHandler(this.cmdApplyVideoSize_Click);
            return;
            case 148:
            this.panelText = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 149:
            this.gridText = ((DevExpress.Xpf.Grid.GridControl)(target));
            this.gridText.CurrentItemChanged += new DevExpress.Xpf.Grid.CurrentItemChangedEventHandler(this.gridText_CurrentItemChanged);
            return;
            case 150:
            this.colTextID = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 151:
            this.colTextContent = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 152:
            this.colFontName = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 153:
            this.colTextlColor = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 154:
            this.tvText = ((DevExpress.Xpf.Grid.TableView)(target));
            return;
            case 155:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.ContextMenuPasteCanExecute);
            return;
            case 156:
            this.panelMusic = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 157:
            this.cmbZadanSound = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            this.cmbZadanSound.SelectedIndexChanged += new System.Windows.RoutedEventHandler(this.ComboBoxEdit_SelectedIndexChanged);
            return;
            case 158:
            this.cmdSoundPlay = ((System.Windows.Controls.Button)(target));
            this.cmdSoundPlay.Click += new System.Windows.RoutedEventHandler(this.cmdSoundPlay_Click);
            return;
            case 159:
            this.cmdSoundStop = ((System.Windows.Controls.Button)(target));
            this.cmdSoundStop.Click += new System.Windows.RoutedEventHandler(this.cmdSoundStop_Click);
            return;
            case 160:
            this.BackMusicFile = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 161:
            this.cmdBackMusic = ((System.Windows.Controls.Button)(target));
            this.cmdBackMusic.Click += new System.Windows.RoutedEventHandler(this.cmdBackMusic_Click);
            return;
            case 162:
            this.cmdDeleteMusic = ((System.Windows.Controls.Button)(target));
            this.cmdDeleteMusic.Click += new System.Windows.RoutedEventHandler(this.cmdDeleteMusic_Click);
            return;
            case 163:
            this.cmdMusicPlay = ((System.Windows.Controls.Button)(target));
            this.cmdMusicPlay.Click += new System.Windows.RoutedEventHandler(this.cmdMusicPlay_Click);
            return;
            case 164:
            this.cmdMusicStop = ((System.Windows.Controls.Button)(target));
            this.cmdMusicStop.Click += new System.Windows.RoutedEventHandler(this.cmdMusicStop_Click);
            return;
            case 165:
            this.panelOther = ((DevExpress.Xpf.Docking.LayoutPanel)(target));
            return;
            case 166:
            this.cmbZadanEffect = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            this.cmbZadanEffect.SelectedIndexChanged += new System.Windows.RoutedEventHandler(this.cmbCuiziType_SelectedIndexChanged);
            return;
            case 167:
            this.tbeZadanTransferSpeed = ((DevExpress.Xpf.Editors.TrackBarEdit)(target));
            this.tbeZadanTransferSpeed.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.tbePrizePictureMaxSize_EditValueChanged);
            return;
            case 168:
            this.tbePrizePictureMaxSize = ((DevExpress.Xpf.Editors.TrackBarEdit)(target));
            this.tbePrizePictureMaxSize.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.tbePrizePictureMaxSize_EditValueChanged);
            return;
            case 169:
            this.tbePrizeTransferSpeed = ((DevExpress.Xpf.Editors.TrackBarEdit)(target));
            this.tbePrizeTransferSpeed.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.tbePrizePictureMaxSize_EditValueChanged);
            return;
            case 170:
            this.optDrawControlTime = ((System.Windows.Controls.RadioButton)(target));
            this.optDrawControlTime.Click += new System.Windows.RoutedEventHandler(this.ResetRadioButton_Click);
            return;
            case 171:
            this.sptDrawControlTime = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptDrawControlTime.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 172:
            this.optDrawControlKey = ((System.Windows.Controls.RadioButton)(target));
            this.optDrawControlKey.Click += new System.Windows.RoutedEventHandler(this.ResetRadioButton_Click);
            return;
            case 173:
            this.cmbDrawControlKey = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            this.cmbDrawControlKey.SelectedIndexChanged += new System.Windows.RoutedEventHandler(this.cmbResetKey_SelectedIndexChanged);
            return;
            case 174:
            this.cmbPrizePictureStayAlign = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            this.cmbPrizePictureStayAlign.SelectedIndexChanged += new System.Windows.RoutedEventHandler(this.cmbResetKey_SelectedIndexChanged);
            return;
            case 175:
            this.chkHidePrizePicture = ((DevExpress.Xpf.Editors.CheckEdit)(target));
            this.chkHidePrizePicture.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.chkHidePrizePicture_EditValueChanged);
            return;
            case 176:
            this.imgCuizi = ((System.Windows.Controls.Image)(target));
            return;
            case 177:
            this.cmbCuiziType = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            this.cmbCuiziType.SelectedIndexChanged += new System.Windows.RoutedEventHandler(this.cmbCuiziType_SelectedIndexChanged);
            return;
            case 178:
            this.CuiziColor = ((DevExpress.Xpf.Editors.PopupColorEdit)(target));
            this.CuiziColor.ColorChanged += new System.Windows.RoutedEventHandler(this.CuiziColor_ColorChanged);
            return;
            case 179:
            this.tbeCuiziScale = ((DevExpress.Xpf.Editors.TrackBarEdit)(target));
            this.tbeCuiziScale.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.tbeCuiziScale_EditValueChanged);
            return;
            case 180:
            this.optResetAll = ((System.Windows.Controls.RadioButton)(target));
            this.optResetAll.Click += new System.Windows.RoutedEventHandler(this.ResetRadioButton_Click);
            return;
            case 181:
            this.sptResetWaitAll = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptResetWaitAll.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 182:
            this.optResetOne = ((System.Windows.Controls.RadioButton)(target));
            this.optResetOne.Click += new System.Windows.RoutedEventHandler(this.ResetRadioButton_Click);
            return;
            case 183:
            this.sptResetWaitOne = ((DevExpress.Xpf.Editors.SpinEdit)(target));
            this.sptResetWaitOne.EditValueChanged += new DevExpress.Xpf.Editors.EditValueChangedEventHandler(this.SpinEdit_EditValueChanged);
            return;
            case 184:
            this.optResetManually = ((System.Windows.Controls.RadioButton)(target));
            this.optResetManually.Click += new System.Windows.RoutedEventHandler(this.ResetRadioButton_Click);
            return;
            case 185:
            this.cmbResetKey = ((DevExpress.Xpf.Editors.ComboBoxEdit)(target));
            this.cmbResetKey.SelectedIndexChanged += new System.Windows.RoutedEventHandler(this.cmbResetKey_SelectedIndexChanged);
            return;
            case 186:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.SaveCanExecute);
            return;
            case 187:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.StartCanExecute);
            return;
            case 188:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.AdvancedPrizeCanExecute);
            return;
            case 189:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.RecordCanExecute);
            return;
            case 190:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.SetPasswordCanExecute);
            return;
            case 191:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.VoucherCanExecute);
            return;
            case 192:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.MoveCanExecute);
            return;
            case 193:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.RotateCanExecute);
            return;
            case 194:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.ZoomInCanExecute);
            return;
            case 195:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.ZoomOutCanExecute);
            return;
            case 196:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.PrizeDeleteCanExecute);
            return;
            case 197:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.PrizeCopyCanExecute);
            return;
            case 198:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.PrizeMoveUpCanExecute);
            return;
            case 199:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.PrizeMoveDownCanExecute);
            return;
            case 200:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.PrizeAddCanExecute);
            return;
            case 201:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.TextDeleteCanExecute);
            return;
            case 202:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.TextCopyCanExecute);
            return;
            case 203:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.TextMoveUpCanExecute);
            return;
            case 204:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.TextMoveDownCanExecute);
            return;
            case 205:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.TextAddCanExecute);
            return;
            case 206:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.TextMoveCanExecute);
            return;
            case 207:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.TextRotateCanExecute);
            return;
            case 208:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.EggDeleteCanExecute);
            return;
            case 209:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.EggCopyCanExecute);
            return;
            case 210:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.EggMoveUpCanExecute);
            return;
            case 211:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.EggMoveDownCanExecute);
            return;
            case 212:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.EggAddCanExecute);
            return;
            case 213:
            ((System.Windows.Input.CommandBinding)(target)).CanExecute += new System.Windows.Input.CanExecuteRoutedEventHandler(this.EggMoveCanExecute);
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
