/*
 * Shows every digital tag in a maximized, owner-drawn list with eight columns (row number, tag
 * name, description, data-save flag, alarm flag, two digital outputs, hand-input flag) and opens
 * per-tag edit dialogs for the selected row. The constructor loads the digital tag array and sets
 * the starting row; Load wires the list's paint, double-click and selection callbacks, loads saved
 * column widths and builds the headers, and Closed unwires them and saves the widths if any
 * changed. Painting goes from the list's paint message to DrawData, which calls oneLineDraw for
 * each visible row. The toolbar, context menu, double-click and keys all route to the same three
 * dialog helpers, which act on the row at list.currPos.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NetTools;
using AutoLib;
using AutoLibLocal;

namespace DataEdit
{
    /// <summary>
    /// ViewDiTag에 대한 요약 설명입니다.
    /// </summary>
    public class ViewDiTag : System.Windows.Forms.Form
    {
        /// <summary>
        /// Digital tag array from TagLib; row k of the list draws tagListDi[k], and the same array
        /// reference is handed to each dialog.
        /// </summary>
        private AutoLibLocal.TagListStruct[] tagListDi;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton toolBarButton3;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ContextMenu contextMenu_Di;
        private System.Windows.Forms.MenuItem menuItem_DiFileSaveLoad;
        private System.Windows.Forms.MenuItem menuItem_DiMinData;
        private System.Windows.Forms.MenuItem menuItem_DiHourData;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem_DiConfig;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem_DiClose;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds the eight column widths: constructor defaults, possibly replaced by the saved
        /// config in Load, and written back in Closed when the user resized a column.
        /// </summary>
        private int[] headWidth = new int[8]; /* 헤더의 문자열 길이 */

        private ControlListView list = new ControlListView();

        public ViewDiTag(string tag)
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

            // The list must be hosted and styled, and tagListDi/listHap filled, before the start
            // position below is looked up and checked against listHap.
            panel1.Controls.Add(list);
            basicElementSetting();
            getTagListAndLength();

            if (tag == null)
                list.currPos = 0;
            else
                list.currPos = TagLib.GetTagPosOnlyList(tagListDi, tag);
            // Any looked-up position outside 1..listHap-1 falls back to the first row; e.g. with
            // listHap 10, a result of -1 or 12 gives 0.
            if( list.currPos <= 0 || list.currPos >= list.listHap )
                list.currPos = 0;

            // Defaults only; ViewDiTag_Load passes this array by ref to the config loader before
            // the headers are built, so saved widths can override these.
            headWidth[0] = 80;
            headWidth[1] = 100;
            headWidth[2] = 120;
            headWidth[3] = 50;
            headWidth[4] = 50;
            headWidth[5] = 50;
            headWidth[6] = 80;
            headWidth[7] = 80;
        }

        /// <summary>
        /// 사용하고 있는 모든 리소스를 정리합니다.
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

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewDiTag));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.contextMenu_Di = new System.Windows.Forms.ContextMenu();
            this.menuItem_DiFileSaveLoad = new System.Windows.Forms.MenuItem();
            this.menuItem_DiMinData = new System.Windows.Forms.MenuItem();
            this.menuItem_DiHourData = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem_DiConfig = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem_DiClose = new System.Windows.Forms.MenuItem();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = null;
            this.panel1.AccessibleName = null;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackgroundImage = null;
            this.panel1.Font = null;
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.AccessibleDescription = null;
            this.panel2.AccessibleName = null;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackgroundImage = null;
            this.panel2.Controls.Add(this.toolBar1);
            this.panel2.Font = null;
            this.panel2.Name = "panel2";
            // 
            // toolBar1
            // 
            this.toolBar1.AccessibleDescription = null;
            this.toolBar1.AccessibleName = null;
            resources.ApplyResources(this.toolBar1, "toolBar1");
            this.toolBar1.BackgroundImage = null;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                         this.toolBarButton1,
                                                                                         this.toolBarButton2,
                                                                                         this.toolBarButton3,
                                                                                         this.toolBarButton4,
                                                                                         this.toolBarButton5});
            this.toolBar1.Font = null;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // toolBarButton1
            // 
            resources.ApplyResources(this.toolBarButton1, "toolBarButton1");
            // 
            // toolBarButton2
            // 
            resources.ApplyResources(this.toolBarButton2, "toolBarButton2");
            // 
            // toolBarButton3
            // 
            resources.ApplyResources(this.toolBarButton3, "toolBarButton3");
            // 
            // toolBarButton4
            // 
            resources.ApplyResources(this.toolBarButton4, "toolBarButton4");
            // 
            // toolBarButton5
            // 
            resources.ApplyResources(this.toolBarButton5, "toolBarButton5");
            // 
            // contextMenu_Di
            // 
            this.contextMenu_Di.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                            this.menuItem_DiFileSaveLoad,
                                                                                            this.menuItem_DiMinData,
                                                                                            this.menuItem_DiHourData,
                                                                                            this.menuItem4,
                                                                                            this.menuItem_DiConfig,
                                                                                            this.menuItem1,
                                                                                            this.menuItem_DiClose});
            resources.ApplyResources(this.contextMenu_Di, "contextMenu_Di");
            // 
            // menuItem_DiFileSaveLoad
            // 
            resources.ApplyResources(this.menuItem_DiFileSaveLoad, "menuItem_DiFileSaveLoad");
            this.menuItem_DiFileSaveLoad.Index = 0;
            this.menuItem_DiFileSaveLoad.Click += new System.EventHandler(this.menuItem_DiFileSaveLoad_Click);
            // 
            // menuItem_DiMinData
            // 
            resources.ApplyResources(this.menuItem_DiMinData, "menuItem_DiMinData");
            this.menuItem_DiMinData.Index = 1;
            this.menuItem_DiMinData.Click += new System.EventHandler(this.menuItem_DiMinData_Click);
            // 
            // menuItem_DiHourData
            // 
            resources.ApplyResources(this.menuItem_DiHourData, "menuItem_DiHourData");
            this.menuItem_DiHourData.Index = 2;
            this.menuItem_DiHourData.Click += new System.EventHandler(this.menuItem_DiHourData_Click);
            // 
            // menuItem4
            // 
            resources.ApplyResources(this.menuItem4, "menuItem4");
            this.menuItem4.Index = 3;
            // 
            // menuItem_DiConfig
            // 
            resources.ApplyResources(this.menuItem_DiConfig, "menuItem_DiConfig");
            this.menuItem_DiConfig.Index = 4;
            this.menuItem_DiConfig.Click += new System.EventHandler(this.menuItem_DiConfig_Click);
            // 
            // menuItem1
            // 
            resources.ApplyResources(this.menuItem1, "menuItem1");
            this.menuItem1.Index = 5;
            // 
            // menuItem_DiClose
            // 
            resources.ApplyResources(this.menuItem_DiClose, "menuItem_DiClose");
            this.menuItem_DiClose.Index = 6;
            this.menuItem_DiClose.Click += new System.EventHandler(this.menuItem_DiClose_Click);
            // 
            // ViewDiTag
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.KeyPreview = true;
            this.Name = "ViewDiTag";
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.SizeChanged += new System.EventHandler(this.ViewDiTag_SizeChanged);
            this.Closed += new System.EventHandler(this.ViewDiTag_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ViewDiTag_KeyDown);
            this.Load += new System.EventHandler(this.ViewDiTag_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void basicElementSetting()
        {
            list.font = DataEditConfig.fEditFont;

            // Inactive color doubles as the list's default text color; rows drawn by oneLineDraw
            // pick their own colors per column.
            list.backColor = SharedData.colorTotal.BACK;
            list.textColor = SharedData.colorTotal.INACTIVE;

            list.contextMenu = contextMenu_Di;
        }

        private void getTagListAndLength()
        {
            // A null result is handled by setting listHap to 0, so the list shows no rows and
            // getSelectedDiTagClass returns null.
            tagListDi = TagLib.GetTagList(EnumTagType.DIGITAL);
            if (tagListDi == null)
                list.listHap = 0;
            else
                list.listHap = tagListDi.Length;
        }

        private void listHeaderFill()
        {
            ControlListViewHeader header;
            string[] s = new string[8];
            int i;

            // Korean and Chinese get localized titles; any other language gets English.
            if (Tools.IsLangKorean())
            {
                s[0] = "순서";
                s[1] = "태그이름";
                s[2] = "설명";
                s[3] = "자료";
                s[4] = "경보";
                s[5] = "Out1";
                s[6] = "Out2";
                s[7] = "수동기입";
            }
            else if (Tools.IsLangChinese())
            {
                s[0] = "顺序";
                s[1] = "标记名";
                s[2] = "标记描述";
                s[3] = "资料";
                s[4] = "警报";
                s[5] = "Out1";
                s[6] = "Out2";
                s[7] = "手动输入";
            }
            else
            {
                s[0] = "No";
                s[1] = "Tag Name";
                s[2] = "Description";
                s[3] = "Data";
                s[4] = "Alarm";
                s[5] = "Out1";
                s[6] = "Out2";
                s[7] = "Hand Input";
            }

            for (i = 0; i < 8; i++)
            {
                header = new ControlListViewHeader();
                header.width = headWidth[i];
                header.text = s[i];
                header.format = new StringFormat();
                header.format.Alignment = StringAlignment.Center;

                // Tag and description columns get their own header colors; all others use the
                // plain text color.
                switch (i)
                {
                    case 1:
                        header.color = SharedData.colorTotal.TAG;
                        break;
                    case 2:
                        header.color = SharedData.colorTotal.DESCRIPTION;
                        break;
                    default:
                        header.color = SharedData.colorTotal.TEXT;
                        break;
                }

                list.header.Add(header);
            }
        }

        private void fillListDataAll()
        {
            if (tagListDi == null)
                list.listHap = 0;
            else
                list.listHap = tagListDi.Length;
            // Recomputes the row count from the current array before the list is told its items
            // changed.
            list.listItemChanged();
        }

        private void ViewDiTag_Load(object sender, System.EventArgs e)
        {
            // Subscribed here and removed in ViewDiTag_Closed, so the shared font event stops
            // calling this form once it closes.
            DataEditTools.editFontChanged += new DataEditTools.OnEventEditFontChanged(OnMainFontChanged);

            list.doubleClick += new ControlListView.OnEventDoubleClick(this.onListMouse_DoubleClicked);
            list.selectedIndexChanged += new ControlListView.OnEventSelectedIndexChanged(this.onSelectedIndexChanged);
            list.paintMessage += new ControlListView.OnEventPaintMessage(this.onPaintMessage);

            // Must run before listHeaderFill, which copies headWidth into the header objects.
            TotalConfig.AutoBaseListCtrlConfigLoad(ref headWidth, "DataEdit", "ViewDiTag");

            // With owner draw on, row content comes from onPaintMessage -> DrawData.
            list.bOwnerDraw = true;
            listHeaderFill();

            list.Show();

            fillListDataAll();
        }

        private void OnMainFontChanged()
        {
            // Re-reads the shared edit font and lets the list recompute its layout for it.
            list.font = DataEditConfig.fEditFont;
            list.fontChanged();
        }

        private AutoLibLocal.TagDiClass getSelectedDiTagClass()
        {
            // Returns null when the current row is outside 0..listHap-1 or no tag list was loaded;
            // the dialog helpers then do nothing.
            if (list.currPos < 0 || list.currPos >= list.listHap || tagListDi == null) return null;
            if (tagListDi.Length <= list.currPos) return null;
            return TagLib.GetStructDI(tagListDi[list.currPos]);
        }

        private void callDiTextSaveLoadDialog()
        {
            TagDiClass di = getSelectedDiTagClass();
            if (di == null) return;
            
            DialogDiTextSaveLoad dialog = new DialogDiTextSaveLoad(di.tag);
            // The dialog gets the same array, not a copy.
            dialog.tagListDi = tagListDi;
            dialog.ShowDialog();
        }

        private void callDiMinDataEditDialog()
        {
            TagDiClass di = getSelectedDiTagClass();
            if (di == null) return;

            DialogDiMinDataEdit dialog = new DialogDiMinDataEdit(di.tag);
            dialog.tagListDi = tagListDi;
            dialog.ShowDialog();
        }
        private void callDiHourDataEditDialog()
        {
            TagDiClass di = getSelectedDiTagClass();
            if (di == null) return;

            DialogDiHourDataEdit dialog = new DialogDiHourDataEdit(di.tag);
            dialog.tagListDi = tagListDi;
            dialog.ShowDialog();
        }

        private void setDefaultEditMode()
        {
            // HOURDATA opens the hour editor, FILE opens the text save/load dialog, and any other
            // configured value opens the minute editor; used by double-click and Enter.
            switch(DataEditConfig.nBasicEditMode)
            {
                case (int)EnumDataEditBasicEditMode.HOURDATA:
                    callDiHourDataEditDialog();
                    break;
                case (int)EnumDataEditBasicEditMode.FILE:
                    callDiTextSaveLoadDialog();
                    break;
                default:
                    callDiMinDataEditDialog();
                    break;
            }
        }

        private void onListMouse_DoubleClicked()
        {
            setDefaultEditMode();
        }


        /// <summary>
        /// Selection changes need no action here; the selected row is read from list.currPos when a
        /// dialog is opened.
        /// </summary>
        private void onSelectedIndexChanged()
        {
        }

        /// <summary>
        /// Only writes data/alarm when the flag is ON, so callers must pass strings already set to
        /// "" for the OFF case; Chinese falls back to the English words.
        /// </summary>
        private void getCurrDataAlarmString(TagDiClass di, ref string data, ref string alarm)
        {
            if (di.bFileSave == (int)EnumOnOff.ON)
            {
                if (Tools.IsLangKorean())
                    data = "자료";
                else
                    data = "Data";
            }

            if (di.alarm == (int)EnumOnOff.ON)
            {
                if (Tools.IsLangKorean())
                    alarm = "경보";
                else
                    alarm = "Alarm";
            }
        }

        private string getOut1String(TagDiClass di)
        {
            // A null or empty output name is shown as an empty cell.
            if (di.sSubOutDigital1 != null && di.sSubOutDigital1.Length >= 1)
                return di.sSubOutDigital1;
            return "";
        }

        private string getOut2String(TagDiClass di)
        {
            if (di.sSubOutDigital2 != null && di.sSubOutDigital2.Length >= 1)
                return di.sSubOutDigital2;
            return "";
        }

        private string getHandInputUseString(TagDiClass di)
        {
            // Only bit 0 of wProtectFlags decides this column; other bits are ignored.
            if ((di.wProtectFlags & 0x01) != 0)
            {
                if (Tools.IsLangKorean())
                    return "수동기입";
                else
                    return "Hand Input";
            }
            else
                return "";
        }

        private void oneLineDraw(Graphics g, TagDiClass di, int i, int x, int y, int xGap)
        {
            ControlListViewHeader header;
            Color fColor;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;

            // Rows whose act is not 1 draw every column in the inactive color.
            fColor = (di.act == 1) ? SharedData.colorTotal.TEXT : SharedData.colorTotal.INACTIVE;
            header = (ControlListViewHeader)list.header[0];
            // The number column uses the header's centered format and no 1-pixel offset; the other
            // columns draw at y + 1.
            DrawClass.WinDrawText(g, x + xGap, y, header.width - (xGap * 2), list.fontY, i.ToString(), fColor, list.backColor, list.font, header.format);

            x += header.width;
            header = (ControlListViewHeader)list.header[1];
            fColor = (di.act == 1) ? SharedData.colorTotal.TAG : SharedData.colorTotal.INACTIVE;
            // Tag and description are left-aligned via the local format; the remaining columns use
            // the centered header format.
            DrawClass.WinDrawText(g, x + xGap, y + 1, header.width - (xGap * 2), list.fontY, di.tag, fColor, list.backColor, list.font, format);

            x += header.width;
            header = (ControlListViewHeader)list.header[2];
            fColor = (di.act == 1) ? SharedData.colorTotal.DESCRIPTION : SharedData.colorTotal.INACTIVE;
            DrawClass.WinDrawText(g, x + xGap, y + 1, header.width - (xGap * 2), list.fontY, di.description, fColor, list.backColor, list.font, format);

            // Pre-set to "" because getCurrDataAlarmString leaves them untouched when a flag is
            // off.
            string sData = "";
            string sAlarm = "";
            getCurrDataAlarmString(di, ref sData, ref sAlarm);

            // Columns 3-7 reuse fColor from the description column, so they follow its active or
            // inactive color.
            x += header.width;
            header = (ControlListViewHeader)list.header[3];
            DrawClass.WinDrawText(g, x + xGap, y + 1, header.width - (xGap * 2), list.fontY, sData, fColor, list.backColor, list.font, header.format);

            x += header.width;
            header = (ControlListViewHeader)list.header[4];
            DrawClass.WinDrawText(g, x + xGap, y + 1, header.width - (xGap * 2), list.fontY, sAlarm, fColor, list.backColor, list.font, header.format);

            // x advances by each column's width, so columns stay aligned with headers the user has
            // resized.
            x += header.width;
            header = (ControlListViewHeader)list.header[5];
            DrawClass.WinDrawText(g, x + xGap, y + 1, header.width - (xGap * 2), list.fontY, getOut1String(di), fColor, list.backColor, list.font, header.format);

            x += header.width;
            header = (ControlListViewHeader)list.header[6];
            DrawClass.WinDrawText(g, x + xGap, y + 1, header.width - (xGap * 2), list.fontY, getOut2String(di), fColor, list.backColor, list.font, header.format);

            x += header.width;
            header = (ControlListViewHeader)list.header[7];
            DrawClass.WinDrawText(g, x + xGap, y + 1, header.width - (xGap * 2), list.fontY, getHandInputUseString(di), fColor, list.backColor, list.font, header.format);
        }

        /// <summary>
        /// Repaints only the rows that meet the invalid rectangle r, starting below the header
        /// band.
        /// </summary>
        private void DrawData(Graphics g, Rectangle r)
        {
            int k, x, y, nXGap, nEndIndex;
            TagDiClass di;

            // An invalid area entirely inside the header band needs no row drawing.
            if (r.Bottom < list.headHeight)
                return;

            // Clears from the header bottom down so the header itself is not painted over.
            if (r.Top < list.headHeight)
                DrawClass.gcls(g, 0, list.headHeight, this.Width, r.Bottom, list.backColor);
            else
                DrawClass.gcls(g, r, list.backColor);

            if (list.pageLineCount <= 0 || list.fontY <= 0 || list.listHap <= 0)
                return;

            y = list.headHeight;
            // Horizontal padding of a quarter character on each side; e.g. fontX 8 gives 2, so a
            // 100-wide column draws text in 96.
            nXGap = (int)(list.fontX * 0.25);

            // One row past the page is included to cover a partly visible last line; e.g. startPos
            // 20 and pageLineCount 15 give 36, clamped to listHap 30, so rows 20..29 draw.
            nEndIndex = list.pageLineCount + list.startPos + 1;
            if (nEndIndex > list.listHap)
                nEndIndex = list.listHap;

            for (k = list.startPos; k < nEndIndex; k++)
            {
                if (y > r.Bottom)
                    return;

                // Rows entirely above r still advance y so later rows land at the right height.
                if (y + list.fontY < r.Top)
                {
                    y += list.fontY;
                    continue;
                }

                di = TagLib.GetStructDI(tagListDi[k]);
                // A tag with no detail structure leaves a blank line but keeps the spacing of the
                // rows below.
                if(di == null )
                {
                    y += list.fontY;
                    continue;
                }

                x = list.startX;
                // k + 1 makes the visible numbering start at 1.
                oneLineDraw(g, di, k + 1, x, y, nXGap);

                y += list.fontY;
            }
        }

        private void onPaintMessage(Graphics g, Rectangle r)
        {
            DrawData(g, r);
        }

        private void menuItem_DiFileSaveLoad_Click(object sender, System.EventArgs e)
        {
            callDiTextSaveLoadDialog();
        }

        private void menuItem_DiMinData_Click(object sender, System.EventArgs e)
        {
            callDiMinDataEditDialog();
        }

        private void menuItem_DiHourData_Click(object sender, System.EventArgs e)
        {
            callDiHourDataEditDialog();
        }

        private void menuItem_DiConfig_Click(object sender, System.EventArgs e)
        {
            DataEditTools.callDataEditConfigDialog();
        }

        private void menuItem_DiClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #region panel1
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Each button maps to one action; separate ifs are fine because only one button
            // matches.
            if (e.Button == toolBarButton1) Close();
            if (e.Button == toolBarButton2) callDiTextSaveLoadDialog();
            if (e.Button == toolBarButton3) callDiMinDataEditDialog();
            if (e.Button == toolBarButton4) callDiHourDataEditDialog();
            if (e.Button == toolBarButton5) DataEditTools.callDataEditConfigDialog();
        }
        #endregion

        private void ViewDiTag_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is on, so these keys reach the form even while the list has focus.
            switch (e.KeyCode)
            {
                case Keys.Escape: this.Close();
                    break;
                case Keys.Enter :
                    setDefaultEditMode();
                    break;
                case Keys.F2 :
                    callDiTextSaveLoadDialog();
                    break;
                case Keys.F7:
                    callDiMinDataEditDialog();
                    break;
                case Keys.F8:
                    callDiHourDataEditDialog();
                    break;
                case Keys.F9:
                    DataEditTools.callDataEditConfigDialog();
                    break;
            }
        }

        private void ViewDiTag_Closed(object sender, System.EventArgs e)
        {
            // Removing a new delegate with the same target and method detaches the one added in
            // Load.
            DataEditTools.editFontChanged -= new DataEditTools.OnEventEditFontChanged(OnMainFontChanged);

            list.doubleClick -= new ControlListView.OnEventDoubleClick(this.onListMouse_DoubleClicked);
            list.selectedIndexChanged -= new ControlListView.OnEventSelectedIndexChanged(this.onSelectedIndexChanged);
            list.paintMessage -= new ControlListView.OnEventPaintMessage(this.onPaintMessage);

            ControlListViewHeader header;
            bool bWidthChanged = false;
            // Copies any header width the user changed back into headWidth and saves only when at
            // least one differs.
            for (int i = 0; i < list.header.Count; i++)
            {
                header = (ControlListViewHeader)list.header[i];
                if (headWidth[i] == header.width)
                    continue;

                headWidth[i] = header.width;
                bWidthChanged = true;
            }

            if(bWidthChanged)
                TotalConfig.AutoBaseListCtrlConfigSave(ref headWidth, "DataEdit", "ViewDiTag");
        }

        private void ViewDiTag_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps the toolbar panel exactly as tall as the toolbar when the form is resized.
            panel2.Height = toolBar1.Height;
        }
    }
}
