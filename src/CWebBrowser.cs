using mshtml;
using RSDicSDKWrap;
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DorvoTor.CS
{
    public partial class CWebBrowser
    {
        public const int STEDMAN6_EJ_ID = 5251072;
        public const int STEDMAN6_JE_ID = 5251073;
        public const int STEDMANR_ID = 5251328;
        public const int MEDKATSUYO_EJ_ID = 5262592;
        public const int MEDKATSUYO_JE_ID = 5262593;

        /// <summary>
        /// Placeholder that index link URLs carry where the index word has a space.
        /// webBrowser_Navigating splits those URLs on dots and then turns this text back into a
        /// space.
        /// </summary>
        private const string m_strSplitKeyWordLink = "__INDEXLINKSPACEMARK__";

        // Command group identifier for IOleCommandTarget
        private Guid cmdGuid = new Guid("ED016940-BD5B-11CF-BA4E-00C04FD70816");

        /// <summary>
        /// The tab strip added to the main form's second split panel. Each tab page holds one
        /// WebBrowser and is named with its slot id.
        /// </summary>
        public TabControlEx m_TabControl_Data = new TabControlEx();

        public int m_nTabMaxNum = 10;
        private ContextMenuStrip m_CntextMenuStrip;

        /// <summary>
        /// Tab pages by slot id. Entry n here and m_WebBrowserArr[n] belong to the same tab, and
        /// the page's Name is n as text, which GetCurTabId parses back.
        /// </summary>
        public TabPage[] m_TabPage_DataArr;

        public WebBrowser[] m_WebBrowserArr;
        /// <summary>
        /// Slot id of the most recently added tab. It only increases here, so each added tab gets a
        /// fresh slot, and ids must stay below the 1024-entry array size.
        /// </summary>
        public int m_nCreateTabNo;

        /// <summary>
        /// One-shot request for ShowHtml to put the next page in a new tab instead of the current
        /// one. ShowHtml clears it after use.
        /// </summary>
        public bool m_fAddTab;
        public Main m_Main;
        /// <summary>
        /// The fields from here to m_Title stage the entry that the next ShowHtml call displays.
        /// ShowHtml or AddNewTabpageAndWebbrowser copies them into the tab's m_Main.m_DataTabItems
        /// record, and m_DictionaryID must parse as an int by then.
        /// </summary>
        public string m_DictionaryID;
        public string m_KeyID;
        public string m_KeyIDSub;
        public int m_DataOff;
        public int m_ViewPos;
        public string m_Title;

        /// <summary>
        /// Per-slot flag, set to false whenever a slot's browser is created.
        /// </summary>
        public bool[] m_fDbleclickaddedArr;

        /// <summary>
        /// Text written to the tab header. ShowHtml copies m_Title into it unless fPart is set, and
        /// ToScroll can overwrite it from the page text.
        /// </summary>
        public string m_strTabTitle;

        /// <summary>
        /// When true, ShowHtml leaves m_strTabTitle alone and ToScroll takes the tab title from the
        /// first line of the loaded page's text.
        /// </summary>
        public bool fPart;

        /// <summary>
        /// Builds the tab control with slot 0, creates the context menu, resets the staging fields
        /// to an empty entry titled with the new-tab resource, and docks the control into the main
        /// form. It must run before the other members, which all index the arrays created here.
        /// </summary>
        public void InitWebBrowser(Main Main_Form)
        {
            m_Main = Main_Form;
            // One menu instance is created here, and ShowHtml assigns this same instance to every
            // tab's browser.
            m_CntextMenuStrip = m_Main.m_CContextMenu.init_Data(Main_Form);
            m_TabControl_Data.Dock = DockStyle.Fill;

            // Slot ids index these three arrays, so valid ids are 0 to 1023.
            m_WebBrowserArr = new WebBrowser[1024];
            m_TabPage_DataArr = new TabPage[1024];
            m_fDbleclickaddedArr = new bool[1024];

            m_KeyID = "";
            m_DictionaryID = "";
            m_KeyIDSub = "";
            m_DataOff = 0;
            m_ViewPos = 0;
            m_Title = Properties.Resources.STR_NEWTAB;

            // The per-tab item list has to exist before AddNewTabpageAndWebbrowser writes
            // m_DataTabItems[0].
            this.m_Main.MakeDataTabItemsListCreate();

            // Slot 0 is created and selected. Its header takes m_strTabTitle, which has not been
            // assigned yet at this point.
            AddNewTabpageAndWebbrowser(0);

            // Resets the counter so the first tab that ShowHtml adds becomes slot 1.
            m_nCreateTabNo = 0;

            Main_Form.splitContainer1.Panel2.Controls.Add(m_TabControl_Data);

            // When this window was opened to show a link, ShowHtml replaces the placeholder
            // argument with the HTML and entry fields waiting in m_Main.m_BMain, so the text
            // passed here is never displayed.
            if (m_Main.m_BMain.fLinkNewWindow)
            {
                this.ShowHtml("test");
            }
        }

        /// <summary>
        /// Returns the slot id of the selected tab by parsing its Name, which
        /// AddNewTabpageAndWebbrowser set to that id. For example, a tab named "3" gives 3, which
        /// indexes m_WebBrowserArr[3].
        /// </summary>
        public int GetCurTabId()
        {
            TabPage tp = new TabPage();
            tp = this.m_TabControl_Data.SelectedTab;
            string tabname = tp.Name;
            return int.Parse(tabname);
        }

        /// <summary>
        /// Creates the browser and tab page for slot nId and wires the navigation and load
        /// handlers. It then adds the page to the tab control and selects it, and finally creates
        /// the main form's per-tab item for nId and fills it from the staging fields.
        /// </summary>
        private void AddNewTabpageAndWebbrowser(int nId)
        {
            m_WebBrowserArr[nId] = new WebBrowser();
            m_WebBrowserArr[nId].Dock = DockStyle.Fill;
            this.m_fDbleclickaddedArr[nId] = false;

            m_TabPage_DataArr[nId] = new TabPage();
            m_TabPage_DataArr[nId].Controls.Add(m_WebBrowserArr[nId]);
            m_TabPage_DataArr[nId].Name = nId.ToString();
            m_TabPage_DataArr[nId].Text = this.m_strTabTitle;

            // Every link click in the page goes through webBrowser_Navigating, which turns app
            // links into lookups.
            m_WebBrowserArr[nId].Navigating += webBrowser_Navigating;

            m_WebBrowserArr[nId].DocumentCompleted += newBrowser_DocumentCompleted;
            m_WebBrowserArr[nId].AllowWebBrowserDrop = false;
            m_TabControl_Data.Controls.Add(m_TabPage_DataArr[nId]);
            // SelectedIndex takes a position in the tab collection, not a slot id, so the page's
            // position is looked up first.
            int nIndex = m_TabControl_Data.Controls.IndexOf(m_TabPage_DataArr[nId]);
            m_TabControl_Data.SelectedIndex = nIndex;

            // The item must be created before its fields are set below.
            m_Main.MakeDataTabItemsCreate(nId);
            m_Main.m_DataTabItems[nId].m_KeyID = m_KeyID;
            m_Main.m_DataTabItems[nId].m_DictionaryID = m_DictionaryID;
            m_Main.m_DataTabItems[nId].m_KeyIDSub = m_KeyIDSub;
            m_Main.m_DataTabItems[nId].m_DataOff = m_DataOff;
            m_Main.m_DataTabItems[nId].m_ViewPos = m_ViewPos;
            m_Main.m_DataTabItems[nId].m_Title = m_Title;
        }

        public void ShowHtml(string strHtmlSrc)
        {
            // Takes the entry that a link handler left in m_Main.m_BMain with fLinkNewWindow set.
            // The staging fields and the HTML come from there, and the flag is cleared so that
            // later calls use their own arguments.
            if (m_Main.m_BMain.fLinkNewWindow)
            {
                m_KeyID = m_Main.m_BMain.m_strKeyID;
                m_DictionaryID = m_Main.m_BMain.m_strDictionaryID;
                m_KeyIDSub = m_Main.m_BMain.m_strKeyIDSub;
                m_DataOff = m_Main.m_BMain.m_nDataOff;
                m_ViewPos = m_Main.m_BMain.m_nViewPos;
                m_Title = m_Main.m_BMain.m_strTitle;
                strHtmlSrc = m_Main.m_BMain.m_strHtmlSrc;
                m_Main.m_BMain.fLinkNewWindow = false;
            }

            // Throws a FormatException when m_DictionaryID isn't numeric text, so callers set it
            // first. ShowExlp uses "0", which matches none of the id constants.
            int nDictionaryID = Int32.Parse(m_DictionaryID);

            if (!fPart)
                this.m_strTabTitle = this.m_Title;


            string fonttag = m_Main.GetFontSizeTag(m_Main.m_nDataFontSize);

            // Read before any tab is added so that, without m_fAddTab, the page replaces the
            // selected tab's content.
            int nCurTabId = GetCurTabId();

            // A new slot is filled from the staging fields by AddNewTabpageAndWebbrowser, so only
            // the else branch copies them by hand.
            if (m_fAddTab)
            {
                m_nCreateTabNo++;
                AddNewTabpageAndWebbrowser(m_nCreateTabNo);
                nCurTabId = m_nCreateTabNo;
                m_fAddTab = false;
            }//if
            else
            {
                // Without a new tab, the selected tab's item is overwritten with the staging
                // fields.
                m_Main.m_DataTabItems[nCurTabId].m_KeyID = m_KeyID;
                m_Main.m_DataTabItems[nCurTabId].m_DictionaryID = m_DictionaryID;
                m_Main.m_DataTabItems[nCurTabId].m_KeyIDSub = m_KeyIDSub;
                m_Main.m_DataTabItems[nCurTabId].m_DataOff = m_DataOff;
                m_Main.m_DataTabItems[nCurTabId].m_ViewPos = m_ViewPos;
                m_Main.m_DataTabItems[nCurTabId].m_Title = m_Title;
            }//else



            // Exactly one of the two image blocks stays visible: with inline images off the big
            // one is hidden, otherwise the small one. ChangeInlineImege swaps them later on the
            // live page.
            if (!m_Main.m_fInlineImage)
            {
                strHtmlSrc = strHtmlSrc.Replace("<div id=\"big_image\" style=display:inline>", "<div id=\"big_image\" style=display:none>");
            }
            else
            {
                strHtmlSrc = strHtmlSrc.Replace("<div id=\"small_image\" style=display:inline>", "<div id=\"small_image\" style=display:none>");

            }


            // Depending on m_fHasStedman6, the link-marker text either disappears with its whole
            // link or becomes an icon.
            if (strHtmlSrc.IndexOf("→[大辞典]</a>") != -1)
            {
                if (m_Main.m_fHasStedman6 == false)
                {
                    while (strHtmlSrc.IndexOf("→[大辞典]</a>") != -1)
                    {
                        // Each pass removes one link, from the first matching <a href=...> start
                        // to the end of the first marker. The marker is 10 characters long, so ei
                        // + 10 is where it ends. For example, si = 100 and ei = 150 remove 60
                        // characters, 100 through 159. Replace also removes any identical copies
                        // of that text.
                        int si = strHtmlSrc.IndexOf("<a href=app:indexlink.index.00005020");
                        int ei = strHtmlSrc.IndexOf("→[大辞典]</a>");
                        string strSas = strHtmlSrc.Substring(si, ((ei + 10) - si));
                        strHtmlSrc = strHtmlSrc.Replace(strSas, "");
                    }//while
                }
                else
                {
                    // Icon height follows the data font size, and the width is what GetIconWidth
                    // returns for that height and 6, plus 8.
                    UInt32 nIconHeigth = m_Main.m_SDK.GetIconSize(m_Main.m_nDataFontSize);
                    UInt32 nIconWidth = m_Main.m_SDK.GetIconWidth(nIconHeigth, 6);
                    nIconWidth += 8;

                    // The relative Image2 path becomes absolute through the rewrite a few lines
                    // below, so this replacement must stay before it.
                    string strTxt = "<img src=\"Image2/ス大.png\" width=" + nIconWidth + " height=" + nIconHeigth + " border=0>";
                    strHtmlSrc = strHtmlSrc.Replace("→[大辞典]</a>", strTxt + "</a>");
                }
            }

            // Relative icon and image paths get m_strCurPas as a prefix so they point at files on
            // disk, because a page loaded from a string has no folder of its own.
            strHtmlSrc = strHtmlSrc.Replace("<img src=image.ico", "<img src=\"" + m_Main.m_strCurPas + "\\image.ico\"");
            strHtmlSrc = strHtmlSrc.Replace("<img src=\"Image", "<img src=\"" + m_Main.m_strCurPas + "/Image");

            strHtmlSrc = strHtmlSrc.Replace("<img src=audio.ico", "<img src=\"" + m_Main.m_strCurPas + "\\audio.ico\"");
            // Rows holding only full-width spaces get a reduced line height: 0.3em for one space
            // and 1em for two. The two-space row is also cut to one space.
            strHtmlSrc = strHtmlSrc.Replace("<ul>　</ul>", "<ul style=\"line-height:0.3em\">　</ul>");
            strHtmlSrc = strHtmlSrc.Replace("<ul>　　</ul>", "<ul style=\"line-height:1em\">　</ul>");
            strHtmlSrc = strHtmlSrc.Replace("<ul><a id=\"viewpos\" name=\"viewpos\"></a>　</ul>", "<ul style=\"line-height:0.3em\"><a id=\"viewpos\" name=\"viewpos\"></a>　</ul>");
            // A relative font size replaces the fixed size 2.
            strHtmlSrc = strHtmlSrc.Replace("<font size=2>", "<font size=-1>");

            string strFind = "<ul>Copyright (c) of the original German language edition 2007 by Georg Thieme Verlag KG, Stuttgart, Germany. Original title: \"KWiC Fachwortschatz Medizin Englisch\", 2/e by Ingrid and Michael Friedbichler.</ul><ul>本CD-ROMは，2007年にGeorg Thieme Verlag KG（Stuttgart, Germany）より刊行された\"KWiC Fachwortschatz Medizin Englisch\" 第2版（Ingrid and Michael Friedbichler編著）の日本語版です。</ul>";
            string strReplace = "\n<ul class=\"copyright\">Copyright (c) of the original German language edition 2007 by Georg Thieme Verlag KG, Stuttgart, Germany. Original title: \"KWiC Fachwortschatz Medizin Englisch\", 2/e by Ingrid and Michael Friedbichler.</ul><ul class=\"copyright\">本CD-ROMは，2007年にGeorg Thieme Verlag KG（Stuttgart, Germany）より刊行された\"KWiC Fachwortschatz Medizin Englisch\" 第2版（Ingrid and Michael Friedbichler編著）の日本語版です。</ul><br>";
            strHtmlSrc = strHtmlSrc.Replace(strFind, strReplace);
            // Print-only title paragraphs are removed. The switch near the end adds a print-class
            // div of its own.
            strHtmlSrc = strHtmlSrc.Replace("<p class=\"print\">ステッドマン医学大辞典　改訂第6版</p>", "");
            strHtmlSrc = strHtmlSrc.Replace("<p class=\"print\">ステッドマン医学略語辞典</p>", "");
            strHtmlSrc = strHtmlSrc.Replace("<p class=\"print\">医学英語活用辞典</p>", "");

            // The sound button is enabled when the SDK reports a sound word or when the page shows
            // an audio icon.
            if (m_Main.m_SDK.HasSoundWord() || strHtmlSrc.IndexOf("audio.ico") != -1)
            {
                m_Main.m_CToolBar.SoundBtnState(true);
            }
            else
            {
                m_Main.m_CToolBar.SoundBtnState(false);
            }

            m_WebBrowserArr[nCurTabId].AllowWebBrowserDrop = false;

            // The browser's built-in menu is turned off so that the ContextMenuStrip set below is
            // the one in use.
            m_WebBrowserArr[nCurTabId].IsWebBrowserContextMenuEnabled = false;

            // Four trailing spaces are appended to every tab header, and ToScroll does the same
            // when it retitles a tab.
            m_TabPage_DataArr[nCurTabId].Text = m_strTabTitle;
            m_TabPage_DataArr[nCurTabId].Text += "    ";

            m_WebBrowserArr[nCurTabId].ContextMenuStrip = this.m_CntextMenuStrip;

            // Stylesheet, colours and font tag come from the main form, and fonttag ends the
            // header. Later edits read the body back, strip this tag and call ShowHtml again, so
            // the tag appears only once.
            string strHeader =
            "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\">\n" +
                    "<html>\n" +
                    "<head>\n" +
                    "<title>GardeTro_SuperDic_DataPage</title>\n" +
                    "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">\n" +
                    "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + m_Main.m_strDataCssFile + "\">\n" +
                    "</head>\n" +
                    "<body BGCOLOR=\"#" + m_Main.m_strDataBackCol + "\" TEXT=\"#" + m_Main.m_strDataTextCol + "\">\n" + fonttag;
            string strFooter =
                     "\n</span>\n</body>\n</html>";
            string strHtml = strHeader + strHtmlSrc + strFooter;

            // File-scheme links become app links. webBrowser_Navigating matches on the text after
            // the scheme and splits the URL on dots.
            strHtml = strHtml.Replace("<a href=\"file", "<a href=\"app");
            // target="_blank" is removed so that clicks navigate this browser and raise its
            // Navigating event.
            strHtml = strHtml.Replace("target=\"_blank\">", ">");

            // Only the ids equal to STEDMAN6_EJ_ID and STEDMAN6_JE_ID turn the sub-heading marker
            // into a green badge.
            if (nDictionaryID == STEDMAN6_EJ_ID || nDictionaryID == STEDMAN6_JE_ID)
            {
                strHtml = strHtml.Replace("<ul>[副見出し]</ul>", "<ul><span class=\"box\" style=\" background-color:#008000; color: white;\">副見出し</span></ul>");
            }
            // Only the first <box> ... </box> span is converted, since IndexOf finds the first of
            // each tag. Its inner </ul><ul> pairs become line breaks.
            if (strHtml.IndexOf("<box>") != -1)
            {
                if (nDictionaryID == STEDMAN6_EJ_ID || nDictionaryID == STEDMAN6_JE_ID)
                {
                    // The length is the end of "</box>" minus the start, where 6 is the length of
                    // "</box>". For example, <box> at 40 and </box> at 90 gives 56 characters, 40
                    // through 95.
                    string strSrc = strHtml.Substring(strHtml.IndexOf("<box>"), (strHtml.IndexOf("</box>") + 6) - strHtml.IndexOf("<box>"));
                    string strReplace2 = strSrc.Replace("</ul><ul>", "<br>");
                    strReplace2 = strReplace2.Replace("<box>", "<p class=\"hpt\">");
                    strReplace2 = strReplace2.Replace("</box>", "</p>");
                    strHtml = strHtml.Replace(strSrc, strReplace2);
                }
                else
                {
                    // A <ul> right before the box is dropped first, and the box becomes a div of
                    // class contentsbox.
                    strHtml = strHtml.Replace("<ul><box>", "<box>");
                    string strSrc = strHtml.Substring(strHtml.IndexOf("<box>"), (strHtml.IndexOf("</box>") + 6) - strHtml.IndexOf("<box>"));
                    string strReplace2 = strSrc.Replace("</ul><ul>", "<br>");
                    strReplace2 = strReplace2.Replace("<box>", "<div class=\"contentsbox\">");
                    strReplace2 = strReplace2.Replace("</box>", "</div>");
                    strHtml = strHtml.Replace(strSrc, strReplace2);
                    // A line break that ends up first inside the box is moved in front of it.
                    strHtml = strHtml.Replace("<div class=\"contentsbox\"><br>", "<br><div class=\"contentsbox\">");
                }
            }



            switch (nDictionaryID)
            {
                case STEDMAN6_EJ_ID:
                    strHtml = strHtml.Replace(fonttag, "<div class=\"print\">" + Properties.Resources.STR_COPYRIGHT_STEDMAN6 + "</div>" + fonttag);
                    break;
                case STEDMAN6_JE_ID:
                    strHtml = strHtml.Replace(fonttag, "<div class=\"print\">" + Properties.Resources.STR_COPYRIGHT_STEDMAN6 + "</div>" + fonttag);
                    break;
                case STEDMANR_ID:
                    strHtml = strHtml.Replace(fonttag, "<div class=\"print\">" + Properties.Resources.STR_COPYRIGHT_STEDMANR + "</div>" + fonttag);
                    break;
                case MEDKATSUYO_EJ_ID:
                    strHtml = strHtml.Replace(fonttag, "<div class=\"print\">" + Properties.Resources.STR_COPYRIGHT_MEDKATSUYO + "</div>" + fonttag);
                    break;
                case MEDKATSUYO_JE_ID:
                    strHtml = strHtml.Replace(fonttag, "<div class=\"print\">" + Properties.Resources.STR_COPYRIGHT_MEDKATSUYO + "</div>" + fonttag);
                    break;
                default:
                    break;
            }

            // Loading starts here. The page loads asynchronously, and
            // newBrowser_DocumentCompleted, attached when the slot was made, runs when it
            // finishes.
            m_WebBrowserArr[nCurTabId].DocumentText = strHtml;

        }

        /// <summary>
        /// After the page in slot nId has loaded, this can retitle the tab from the page text,
        /// highlights every occurrence of the search box text in yellow, scrolls to the anchor
        /// named viewpos and, when m_nIndexId is 0, returns focus to the search box. It returns
        /// false when the browser has no document or the document has no anchors collection.
        /// </summary>
        public bool ToScroll(int nId)
        {
            if (m_WebBrowserArr[nId].Document == null)
                return false;

            IHTMLDocument2 doc;
            doc = m_WebBrowserArr[nId].Document.DomDocument as IHTMLDocument2;

            if (fPart)
            {
                if (doc.body.innerText != null)
                {
                    string s = doc.body.innerText;
                    s = s.Replace(Properties.Resources.STR_COPYRIGHT_STEDMAN6 + "\r\n", "");
                    s = s.Replace(Properties.Resources.STR_COPYRIGHT_STEDMANR + "\r\n", "");
                    s = s.Replace(Properties.Resources.STR_COPYRIGHT_MEDKATSUYO + "\r\n", "");
                    s = s.Replace(" →[用例・例文]", "");
                    // Without a line break, the whole text is used.
                    int pos = s.IndexOf("\r\n");
                    if (pos != -1)
                        s = s.Substring(0, pos);
                    this.m_strTabTitle = s;
                    m_TabPage_DataArr[nId].Text = m_strTabTitle;
                    m_TabPage_DataArr[nId].Text += "    ";
                }
            }

            // The anchors collection is read here because the viewpos lookup below searches it.
            IHTMLElementCollection oDoc;
            oDoc = doc.anchors;
            if (oDoc == null)
                return false;

            IHTMLBodyElement body = doc.body as IHTMLBodyElement;
            if (doc == null)
                return false;
            IHTMLTxtRange range;
            bool flag = false;
            range = body.createTextRange();

            // Each findText moves the range onto the next match. execCommand colours it, and
            // collapse(false) shrinks the range to its end point so the next search starts after
            // the match. The loop stops at the first failed search.
            while (true)
            {
                // The count 1 searches forward. Flag 2 limits matches to whole words when
                // highlighting is on, while 0 matches any substring.
                if (m_Main.m_fHighLight == true)
                {
                    flag = range.findText(m_Main.m_CTextBox.m_Textbox.Text, 1, 2);
                }
                else
                {
                    flag = range.findText(m_Main.m_CTextBox.m_Textbox.Text, 1, 0);
                }


                if (flag == false)
                    break;
                range.execCommand("BackColor", false, "YELLOW");
                range.collapse(false);
            }

            // item looks the anchor up by the name or id "viewpos". ShowHtml's markup can carry
            // such an anchor.
            object pvarIndex = "viewpos";
            object pvarEmpty = "";
            IHTMLElement pe = oDoc.item(pvarIndex, pvarEmpty);
            if (pe != null)
            {
                pe.scrollIntoView(true);
            }

            // Focusing the browser first and then the text box leaves keyboard focus in the search
            // box, with the caret after its last character.
            if (m_Main.m_nIndexId == 0)
            {
                m_WebBrowserArr[nId].Focus();
                m_Main.m_CTextBox.m_Textbox.Focus();
                m_Main.m_CTextBox.m_Textbox.Select(m_Main.m_CTextBox.m_Textbox.Text.Length, 0);
            }

            return true;
        }

        /// <summary>
        /// Follows a link to another dictionary. The SDK resolves strDicID and strIndex into an
        /// entry's HTML and item, which then goes to a new window when m_nLink is 0, or to this
        /// control otherwise, in a new tab when m_nLink is 1.
        /// </summary>
        public void ShowOtherDicLink(string strDicID, string strIndex)
        {
            // Saved so the match mode can be put back after the lookup.
            int nSaveMatchMode = m_Main.m_nMatchMode;

            if (m_Main.m_nLink == 1)
            {
                m_fAddTab = true;
            }
            CWordWrap pWord = new CWordWrap();
            CWordItemWrap pItem = new CWordItemWrap();
            // pWord.m_strData receives the HTML fragment, and pItem receives the key, dictionary
            // id, data offset, view position and title.
            m_Main.m_SDK.RSDicSDKDLL_OtherDicLink(strDicID, strIndex, ref pWord, ref pItem);


            // For a new window, the entry is parked in m_Main.m_BMain with fLinkNewWindow set, and
            // ShowHtml picks it up from there when it runs with that flag.
            if (m_Main.m_nLink == 0)
            {
                m_Main.m_BMain.fLinkNewWindow = true;
                m_Main.m_BMain.m_strKeyID = pItem.dwKey.ToString();
                m_Main.m_BMain.m_strDictionaryID = pItem.dwObjectID.ToString();
                m_Main.m_BMain.m_strKeyIDSub = "";
                m_Main.m_BMain.m_nDataOff = (int)pItem.dwDataOff;
                m_Main.m_BMain.m_nViewPos = ((int)(pItem.dwViewPos));
                m_Main.m_BMain.m_strTitle = pItem.m_title;
                m_Main.m_BMain.m_strHtmlSrc = pWord.m_strData;
                m_Main.NewWindow();
            }
            else
            {
                // The key sub-id is always empty for linked entries.
                m_KeyID = pItem.dwKey.ToString();
                m_DictionaryID = pItem.dwObjectID.ToString();
                m_KeyIDSub = "";
                m_DataOff = (int)pItem.dwDataOff;
                m_ViewPos = ((int)pItem.dwViewPos);
                m_Title = pItem.m_title;
                ShowHtml(pWord.m_strData);
            }

            // Reapplies the saved mode through ChangeMatchMode, which also stores it in
            // m_Main.m_nMatchMode.
            ChangeMatchMode(nSaveMatchMode);

            return;
        }

        /// <summary>
        /// Same flow as ShowOtherDicLink, except that the entry comes from
        /// RSDicSDKDLL_CreateIndexLink using strDicID and strKey, and the match mode is not saved
        /// or restored.
        /// </summary>
        public void ShowIndexLink(string strDicID, string strKey, string strKeySub)
        {
            CWordWrap pWord = new CWordWrap();
            CWordItemWrap pItem = new CWordItemWrap();
            if (m_Main.m_nLink == 1)
            {
                m_fAddTab = true;
            }
            // The SDK builds the fragment at the current data font size and icon setting, so both
            // are set before the call.
            m_Main.m_SDK.m_nDataSize = m_Main.m_nDataFontSize;
            m_Main.m_SDK.m_fUseIcon = m_Main.m_fUseIcon;
            m_Main.m_SDK.RSDicSDKDLL_CreateIndexLink(strDicID, strKey, ref pWord, ref pItem);
            if (m_Main.m_nLink == 0)
            {
                m_Main.m_BMain.fLinkNewWindow = true;
                m_Main.m_BMain.m_strKeyID = pItem.dwKey.ToString();
                m_Main.m_BMain.m_strDictionaryID = pItem.dwObjectID.ToString();
                m_Main.m_BMain.m_strKeyIDSub = "";
                m_Main.m_BMain.m_nDataOff = (int)pItem.dwDataOff;
                m_Main.m_BMain.m_nViewPos = ((int)(pItem.dwViewPos));
                m_Main.m_BMain.m_strTitle = pItem.m_title;
                m_Main.m_BMain.m_strHtmlSrc = pWord.m_strData;
                m_Main.NewWindow();
            }
            else
            {
                m_KeyID = pItem.dwKey.ToString();
                m_DictionaryID = pItem.dwObjectID.ToString();
                m_KeyIDSub = "";
                m_DataOff = (int)pItem.dwDataOff;
                m_ViewPos = ((int)pItem.dwViewPos);
                m_Title = pItem.m_title;
                ShowHtml(pWord.m_strData);
            }
        }

        /// <summary>
        /// Builds a page of example rows from two lists and shows it through ShowHtml. Each list
        /// element is a string array whose items 2 and 3 go into the page, item 2 in a coloured
        /// font. An empty list adds nothing, and with both lists empty the page holds only the
        /// credit block.
        /// </summary>
        public void ShowExlp(ArrayList ReibunList, ArrayList YoureiList)
        {

            string strRet = "";

            // Same sizing as ShowHtml: the height comes from the font size, two-character labels
            // are GetIconWidth(height, 6) + 8 wide, and one-character labels are square. For
            // example, height 16 with GetIconWidth returning 30 gives width=38 height=16.
            UInt32 nIconHeigth = m_Main.m_SDK.GetIconSize(m_Main.m_nDataFontSize);
            UInt32 nIconWidth = m_Main.m_SDK.GetIconWidth(nIconHeigth, 6);
            nIconWidth += 8;

            string ssReibun, ssYourei, ssSenmon, ssMei, ssRyaku, ssEigo;
            // With icons off, the labels are styled span badges instead of images.
            if (m_Main.m_fUseIcon)
            {
                ssReibun = "<img src=\"Image2/用例.png\" width=" + nIconWidth + " height=" + nIconHeigth + " border=0>";
                ssYourei = "<img src=\"Image2/例文.png\" width=" + nIconWidth + " height=" + nIconHeigth + " border=0>";
                ssSenmon = "<img src=\"Image2/専門.png\" width=" + nIconWidth + " height=" + nIconHeigth + " border=0>";
                ssMei = "<img src=\"Image2/名.png\" width=" + nIconHeigth + " height=" + nIconHeigth + " border=0>";
                ssRyaku = "<img src=\"Image2/略.png\" width=" + nIconHeigth + " height=" + nIconHeigth + " border=0>";
                ssEigo = "<img src=\"Image2/英.png\" width=" + nIconHeigth + " height=" + nIconHeigth + " border=0>";
            }
            else
            {
                ssReibun = "<span class=\"box\" style=\"background-color:#3366ff; color: white;\">用例</span>";
                ssYourei = "<span class=\"box\" style=\"background-color:#3366ff; color: white;\">例文</span>";
                ssSenmon = "<span class=\"box\" style=\" background-color:#808080; color: white;\">専門</span>";
                ssMei = "<span class=\"box\">名</span>";
                ssRyaku = "<span class=\"box\">略</span>";
                ssEigo = "<span class=\"box\" style=\" background-color:#808080; color: white;\">英</span>";
            }
            if (ReibunList.Count != 0)
            {
                // ReibunList rows appear under the ssYourei label, with item 3 on its own line and
                // a 0.5em spacer after each row.
                strRet = strRet + "<ul>" + ssYourei + "</ul>\n";
                for (int i = 0; i < ReibunList.Count; i++)
                {
                    string[] a = new string[5];
                    a = ReibunList[i] as string[];
                    strRet = strRet + "<ul><font color=#19448e>";
                    strRet = strRet + a[2];
                    strRet = strRet + "</font></ul>\n";
                    strRet = strRet + a[3];
                    strRet = strRet + "</ul>\n<ul style=\"line-height:0.5em\">　</ul>\n<ul>";
                }
            }
            if (YoureiList.Count != 0)
            {
                // YoureiList rows appear under the ssReibun label, with items 2 and 3 on one line
                // and a 0.3em spacer.
                strRet = strRet + "<ul>" + ssReibun + "</ul>\n";
                for (int i = 0; i < YoureiList.Count; i++)
                {
                    string[] a = new string[5];
                    a = YoureiList[i] as string[];
                    strRet = strRet + "<ul><font color=#19448e>";
                    strRet = strRet + a[2];
                    strRet = strRet + "</font> ";
                    strRet = strRet + a[3];
                    strRet = strRet + "</ul>\n<ul style=\"line-height:0.3em\">　</ul>\n";
                }
            }


            // Bracketed tags followed by a space become icons. A tag without the trailing space
            // stays as text.
            strRet = strRet.Replace("[名] ", ssMei);
            strRet = strRet.Replace("[略] ", ssRyaku);
            strRet = strRet.Replace("[英] ", ssEigo);
            strRet = strRet.Replace("[専門] ", ssSenmon);

            string strAdd = "\n<br><br><br>\n<ul class=\"copyright\">Copyright (c) of the original German language edition 2007 by Georg Thieme Verlag KG, Stuttgart, Germany. Original title: \"KWiC Fachwortschatz Medizin Englisch\", 2/e by Ingrid and Michael Friedbichler.</ul><ul class=\"copyright\">本CD-ROMは，2007年にGeorg Thieme Verlag KG（Stuttgart, Germany）より刊行された\"KWiC Fachwortschatz Medizin Englisch\" 第2版（Ingrid and Michael Friedbichler編著）の日本語版です。</ul><br>";
            strRet = strRet + strAdd;
            m_DictionaryID = "0";
            this.ShowHtml(strRet);

            return;

        }//ShowExlp

        /// <summary>
        /// Only the "audio" data type does anything. When the SDK prepares the sound for strDicID
        /// and strIndex, the main form plays it.
        /// </summary>
        public void ShowDataLink(string strDicID, string strDataType, string strIndex)
        {
            if (strDataType == "audio")
            {
                if (m_Main.m_SDK.RSDicSDKDLL_CreateAudio(strDicID, strIndex, 0))
                {
                    m_Main.PlaySound();
                }
            }

        }

        /// <summary>
        /// Intercepts each navigation except the one that assigning DocumentText causes, and
        /// cancels it after handling. Keyid index links, index links and data links become lookups
        /// or sounds, and any other URL is handed to the shell.
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // A page loaded through DocumentText navigates to about:blank, whose AbsolutePath is
            // "blank". Letting that through is what lets ShowHtml's pages load.
            if (e.Url.AbsolutePath != "blank")
            {
                // The last three dot-separated parts are the dictionary id, the key and the key
                // sub-id. For example, app:indexlink.keyid.D.K.S gives D, K and S. A dot inside
                // any part would shift them.
                if (e.Url.ToString().IndexOf("indexlink.keyid") != -1)
                {
                    string strUrl = e.Url.ToString();
                    String[] strArr = strUrl.Split('.');
                    string strDicID = strArr[strArr.Length - 3];
                    string strKey = strArr[strArr.Length - 2];
                    string strKeySub = strArr[strArr.Length - 1];
                    ShowIndexLink(strDicID, strKey, strKeySub);
                    e.Cancel = true;
                    return;
                }

                // Parts 2 and 3 are the dictionary id and the index word. For example,
                // app:indexlink.index.D.W gives D and W.
                if (e.Url.ToString().IndexOf("indexlink.index") != -1)
                {
                    string strUrl = e.Url.ToString();
                    String[] strArr = strUrl.Split('.');
                    string strDicID = strArr[2];
                    string strIndex = strArr[3];

                    strIndex = strIndex.Replace(m_strSplitKeyWordLink, " ");

                    // Requests a new tab for the next ShowHtml when m_nLink is 1.
                    if (m_Main.m_nLink == 1)
                    {
                        m_fAddTab = true;
                    }

                    // An index link to the dictionary written as "0000504d", followed from a page
                    // whose m_DictionaryID text equals STEDMAN6_EJ_ID or STEDMAN6_JE_ID, fills the
                    // search box and runs ExlpSearch instead of an ordinary link lookup.
                    if (((strDicID == "0000504d") && m_DictionaryID == "5251072") || ((strDicID == "0000504d") && m_DictionaryID == "5251073"))
                    {
                        m_Main.m_CTextBox.m_Textbox.Text = strIndex;

                        m_Main.ExlpSearch(strIndex, false);
                    }
                    else
                    {
                        ShowOtherDicLink(strDicID, strIndex);
                    }
                    e.Cancel = true;
                    return;
                }
                // Data links split as app:datalink.TYPE.D.I into type, dictionary id and index.
                // Any playing sound is stopped first.
                if (e.Url.ToString().IndexOf("datalink") != -1)
                {

                    string strUrl = e.Url.ToString();
                    String[] strArr = strUrl.Split('.');
                    string strDataType = strArr[1];
                    string strDicID = strArr[2];
                    string strIndex = strArr[3];
                    m_Main.StopSound();
                    this.ShowDataLink(strDicID, strDataType, strIndex);
                    e.Cancel = true;
                    return;
                }

                // Any other URL is started as a process, which opens it with the system's default
                // handler, while the browser stays on the current page.
                string sTargetURL = e.Url.AbsoluteUri;
                Process p = new Process();
                p.StartInfo.FileName = sTargetURL;
                p.Start();
                p.Dispose();
                e.Cancel = true;
            }

        }

        /// <summary>
        /// Re-renders the current tab after the data font size changed from OldSize to
        /// m_Main.m_nDataFontSize. The old font tag is stripped because ShowHtml adds the new one,
        /// and square icon size attributes are swapped. For example, sizes 16 and 20 turn "width=16
        /// height=16&gt;" into "width=20 height=20&gt;". It returns false only when the tab has no
        /// document.
        /// </summary>
        public bool ChangeDataView(int OldSize)
        {

            int nCurTabId = GetCurTabId();
            if (m_WebBrowserArr[nCurTabId].Document == null)
                return false;

            string strOldTag = "";
            string NewTag = "";

            strOldTag = m_Main.GetFontSizeTag(OldSize);
            NewTag = m_Main.GetFontSizeTag(m_Main.m_nDataFontSize);

            string strOldIcon;
            uint nOldHeight = m_Main.m_SDK.GetIconSize(OldSize);
            // Only icons whose tag ends in exactly this attribute text are resized.
            strOldIcon = "width=" + nOldHeight + " height=" + nOldHeight + ">";

            uint nNewHeight = m_Main.m_SDK.GetIconSize(m_Main.m_nDataFontSize);
            string strNewIcon;
            strNewIcon = "width=" + nNewHeight + " height=" + nNewHeight + ">";

            IHTMLDocument2 doc;
            doc = m_WebBrowserArr[nCurTabId].Document.DomDocument as IHTMLDocument2;
            if (doc.body.innerHTML != null)
            {
                string strSrc = doc.body.innerHTML;
                strSrc = strSrc.Replace(strOldTag, "");
                strSrc = strSrc.Replace(strOldIcon, strNewIcon);

                string strRet = strSrc;

                // ShowHtml stores the staging fields into this tab's item again, so they should
                // describe this tab's entry when this runs.
                this.ShowHtml(strRet);
            }

            return true;

        }   //ChangeDataView


        /// <summary>
        /// Appends one &lt;IMG&gt; tag per m_StrArrIcons label to IconList, in label order, with
        /// attributes ordered border, src, width, height. The method always returns false.
        /// </summary>
        public bool CleateIconList2(ref ArrayList IconList, uint IconHeight)
        {
            UInt32 nIconWidth;

            // Labels of 2, 3, 5 and 7 characters get widths from GetIconWidth with 6, 9, 15 and
            // 27, each plus 8. One-character labels are square at IconHeight.
            nIconWidth = m_Main.m_SDK.GetIconWidth(IconHeight, 6);
            nIconWidth += 8;

            UInt32 nIconWidth2;
            nIconWidth2 = m_Main.m_SDK.GetIconWidth(IconHeight, 9);
            nIconWidth2 += 8;

            UInt32 nIconWidth3;
            nIconWidth3 = m_Main.m_SDK.GetIconWidth(IconHeight, 15);
            nIconWidth3 += 8;

            UInt32 nIconWidth4;
            nIconWidth4 = m_Main.m_SDK.GetIconWidth(IconHeight, 27);
            nIconWidth4 += 8;

            // The path uses m_strCurPas so the tags match what ShowHtml wrote after its path
            // rewrite.
            string strIconPass = m_Main.m_strCurPas + "/Image2/";

            int iconnum = 0;
            iconnum = m_StrArrIcons.Length;
            for (int i = 0; i < iconnum; i++)
            {
                string c = m_StrArrIcons[i];
                int nLength = c.Length;

                string strRetLine2 = "";
                // A label of any other length would add an empty string, and String.Replace in
                // ChangeFontSize throws on an empty search value. Every current label has length
                // 1, 2, 3, 5 or 7.
                switch (nLength)
                {
                    case 1:
                        strRetLine2 = "<IMG border=0 src=\"" + strIconPass + c + ".png\" width=" + IconHeight + " height=" + IconHeight + ">";
                        break;
                    case 2:
                        strRetLine2 = "<IMG border=0 src=\"" + strIconPass + c + ".png\" width=" + nIconWidth + " height=" + IconHeight + ">";
                        break;
                    case 3:
                        strRetLine2 = "<IMG border=0 src=\"" + strIconPass + c + ".png\" width=" + nIconWidth2 + " height=" + IconHeight + ">";
                        break;
                    case 5:
                        strRetLine2 = "<IMG border=0 src=\"" + strIconPass + c + ".png\" width=" + nIconWidth3 + " height=" + IconHeight + ">";
                        break;
                    case 7:
                        strRetLine2 = "<IMG border=0 src=\"" + strIconPass + c + ".png\" width=" + nIconWidth4 + " height=" + IconHeight + ">";
                        break;
                    default:
                        break;
                }//switch

                IconList.Add(strRetLine2);

            }//for

            return false;

        }

        /// <summary>
        /// Builds the same list as CleateIconList2 but with attributes in the order height, src,
        /// width, border, so ChangeFontSize can match tags in either order.
        /// </summary>
        public bool CleateIconList(ref ArrayList IconList, uint IconHeight)
        {
            UInt32 nIconWidth;

            nIconWidth = m_Main.m_SDK.GetIconWidth(IconHeight, 6);
            nIconWidth += 8;

            UInt32 nIconWidth2;
            nIconWidth2 = m_Main.m_SDK.GetIconWidth(IconHeight, 9);
            nIconWidth2 += 8;


            UInt32 nIconWidth3;
            nIconWidth3 = m_Main.m_SDK.GetIconWidth(IconHeight, 15);
            nIconWidth3 += 8;

            UInt32 nIconWidth4;
            nIconWidth4 = m_Main.m_SDK.GetIconWidth(IconHeight, 27);
            nIconWidth4 += 8;

            string strIconPass = m_Main.m_strCurPas + "/Image2/";

            int iconnum = 0;
            iconnum = m_StrArrIcons.Length;
            for (int i = 0; i < iconnum; i++)
            {

                string c = m_StrArrIcons[i];
                int nLength = c.Length;
                string strRetLine2 = "";

                switch (nLength)
                {
                    case 1:
                        strRetLine2 = "<IMG height=" + IconHeight + " src=\"" + strIconPass + c + ".png\" width=" + IconHeight + " border=0>";
                        break;
                    case 2:
                        strRetLine2 = "<IMG height=" + IconHeight + " src=\"" + strIconPass + c + ".png\" width=" + nIconWidth + " border=0>";
                        break;
                    case 3:
                        strRetLine2 = "<IMG height=" + IconHeight + " src=\"" + strIconPass + c + ".png\" width=" + nIconWidth2 + " border=0>";
                        break;
                    case 5:
                        strRetLine2 = "<IMG height=" + IconHeight + " src=\"" + strIconPass + c + ".png\" width=" + nIconWidth3 + " border=0>";
                        break;
                    case 7:
                        strRetLine2 = "<IMG height=" + IconHeight + " src=\"" + strIconPass + c + ".png\" width=" + nIconWidth4 + " border=0>";
                        break;
                    default:
                        break;
                }//switch


                IconList.Add(strRetLine2);
            }//for

            return false;
        }

        /// <summary>
        /// Steps the data font size as m_Main.m_eDataSizeType says and re-renders the current tab.
        /// Old icon tags are listed before the size changes and new ones after, so oldlist[i] and
        /// newlist[i] are the same label at the two sizes and pair by index. It returns false only
        /// when the tab has no document.
        /// </summary>
        public bool ChangeFontSize()
        {
            int nCurTabId = GetCurTabId();
            if (m_WebBrowserArr[nCurTabId].Document == null)
                return false;

            string strOldFontSizeTag;
            string NewFontSizeTag;

            strOldFontSizeTag = m_Main.GetFontSizeTag(m_Main.m_nDataFontSize);

            UInt32 nOldSize;
            nOldSize = m_Main.m_SDK.GetIconSize(m_Main.m_nDataFontSize);
            string strOldWidth, strNewWidth;
            strOldWidth = "width=" + nOldSize + " height=" + nOldSize + ">";

            ArrayList oldlist = new ArrayList();
            ArrayList newlist = new ArrayList();

            ArrayList oldlist2 = new ArrayList();
            ArrayList newlist2 = new ArrayList();

            this.CleateIconList(ref oldlist, nOldSize);
            this.CleateIconList2(ref oldlist2, nOldSize);

            // Zoom adds one, reduction subtracts one, and reset sets 3. For example, size 3 zoomed
            // gives 4, and the font tag and icon lists for 4 are built next.
            switch (m_Main.m_eDataSizeType)
            {
                case Main.m_eDataSizeChengeType.eDataZoom:
                    m_Main.m_nDataFontSize++;
                    break;
                case Main.m_eDataSizeChengeType.eDataReduction:
                    m_Main.m_nDataFontSize--;
                    break;
                case Main.m_eDataSizeChengeType.eDataReset:
                    m_Main.m_nDataFontSize = 3;
                    break;
            }
            NewFontSizeTag = m_Main.GetFontSizeTag(m_Main.m_nDataFontSize);

            uint uNewSize = m_Main.m_SDK.GetIconSize(m_Main.m_nDataFontSize);
            strNewWidth = "width=" + uNewSize + " height=" + uNewSize + ">";
            IHTMLDocument2 doc;
            doc = m_WebBrowserArr[nCurTabId].Document.DomDocument as IHTMLDocument2;
            this.CleateIconList(ref newlist, uNewSize);
            this.CleateIconList2(ref newlist2, uNewSize);

            if (doc.body.innerHTML != null)
            {
                string strSrc = doc.body.innerHTML;
                strSrc = strSrc.Replace(strOldFontSizeTag, "");
                strSrc = strSrc.Replace("<DIV class=print>" + Properties.Resources.STR_COPYRIGHT_STEDMAN6 + "</DIV>", "");
                strSrc = strSrc.Replace("<DIV class=print>" + Properties.Resources.STR_COPYRIGHT_STEDMANR + "</DIV>", "");
                strSrc = strSrc.Replace("<DIV class=print>" + Properties.Resources.STR_COPYRIGHT_MEDKATSUYO + "</DIV>", "");

                int ii = 0;
                // Each old tag is replaced by its same-index new tag, first in one attribute order
                // and then in the other.
                for (ii = 0; ii < newlist.Count; ii++)
                {
                    string s, ss;
                    s = oldlist[ii] as string;
                    ss = newlist[ii] as string;
                    strSrc = strSrc.Replace(s, ss);
                }

                for (ii = 0; ii < newlist2.Count; ii++)
                {
                    string s, ss;
                    s = oldlist2[ii] as string;
                    ss = newlist2[ii] as string;
                    strSrc = strSrc.Replace(s, ss);
                }

                this.ShowHtml(strSrc);
            }

            return true;

        }



        /// <summary>
        /// Shows or hides the small and big image blocks on the live page to match
        /// m_Main.m_fInlineImage, then strips the font tag and re-renders through ShowHtml. It
        /// returns false when there is no document or no body HTML.
        /// </summary>
        public bool ChangeInlineImege()
        {
            int nCurTabId = GetCurTabId();
            if (m_WebBrowserArr[nCurTabId].Document == null)
                return false;

            IHTMLDocument2 doc;
            doc = m_WebBrowserArr[GetCurTabId()].Document.DomDocument as IHTMLDocument2;
            if (doc.body.innerHTML == null)
                return false;


            string strSrc = doc.body.innerHTML;

            if (m_Main.m_fInlineImage)
            {

                // These strings match the div as read back from the DOM, not the lowercase form
                // ShowHtml writes, so they act only on HTML taken from innerHTML.
                strSrc = strSrc.Replace("<DIV style=\"DISPLAY: inline\" id=small_image>", "<DIV style=\"DISPLAY: none\" id=small_image>");
                strSrc = strSrc.Replace("<DIV style=\"DISPLAY: none\" id=big_image>", "<DIV style=\"DISPLAY: inline\" id=big_image>");

            }
            else
            {

                strSrc = strSrc.Replace("<DIV style=\"DISPLAY: none\" id=small_image>", "<DIV style=\"DISPLAY: inline\" id=small_image>");
                strSrc = strSrc.Replace("<DIV style=\"DISPLAY: inline\" id=big_image>", "<DIV style=\"DISPLAY: none\" id=big_image>");

            }
            string strOldTag = m_Main.GetFontSizeTag(m_Main.m_nDataFontSize);
            strSrc = strSrc.Replace(strOldTag, "");
            this.ShowHtml(strSrc);

            return true;
        }

        /// <summary>
        /// Returns true when the current tab's selection holds at least one character of text, and
        /// false when there is no document.
        /// </summary>
        public bool CanCopy()
        {
            int nCurTabId = GetCurTabId();
            if (m_WebBrowserArr[nCurTabId].Document == null)
                return false;

            IHTMLDocument2 doc;
            doc = m_WebBrowserArr[nCurTabId].Document.DomDocument as IHTMLDocument2;
            IHTMLSelectionObject select;
            select = doc.selection;
            IHTMLTxtRange r = select.createRange() as IHTMLTxtRange;
            string selectstr = r.text;
            if (selectstr.Length > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when the selected tab's browser has a document.
        /// </summary>
        public bool HasData()
        {
            int nCurTabId = GetCurTabId();
            if (m_WebBrowserArr[nCurTabId].Document == null)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the text of the selection in slot nId. The browser must already have a document.
        /// </summary>
        public string GetSelectionText(int nId)
        {
            IHTMLDocument2 doc;

            doc = m_WebBrowserArr[nId].Document.DomDocument as IHTMLDocument2;
            IHTMLSelectionObject select;
            select = doc.selection;
            IHTMLTxtRange r = select.createRange() as IHTMLTxtRange;
            string selectstr = r.text;
            return selectstr;
        }

        /// <summary>
        /// Maps 0 to 5 onto the SDK match modes, with 4 and 5 both sending the text mode. Values
        /// outside 0 to 5 send nothing to the SDK, yet nMatch is still recorded in
        /// m_Main.m_nMatchMode. The method always returns true.
        /// </summary>
        public bool ChangeMatchMode(int nMatch)
        {
            CeRSMatchMode eMatch = 0;
            switch (nMatch)
            {
                case 0:
                    eMatch = CeRSMatchMode.eRSMatchModePerfect;
                    m_Main.m_SDK.RSDicSDKDLL_ChangeMatchMode(ref eMatch);
                    break;
                case 1:
                    eMatch = CeRSMatchMode.eRSMatchModePrefix;
                    m_Main.m_SDK.RSDicSDKDLL_ChangeMatchMode(ref eMatch);
                    break;
                case 2:
                    eMatch = CeRSMatchMode.eRSMatchModeSuffix;
                    m_Main.m_SDK.RSDicSDKDLL_ChangeMatchMode(ref eMatch);
                    break;
                case 3:
                    eMatch = CeRSMatchMode.eRSMatchModePartial;
                    m_Main.m_SDK.RSDicSDKDLL_ChangeMatchMode(ref eMatch);
                    break;
                case 4:
                    eMatch = CeRSMatchMode.eRSMatchModeText;
                    m_Main.m_SDK.RSDicSDKDLL_ChangeMatchMode(ref eMatch);
                    break;
                case 5:
                    eMatch = CeRSMatchMode.eRSMatchModeText;
                    m_Main.m_SDK.RSDicSDKDLL_ChangeMatchMode(ref eMatch);
                    break;
                default:
                    break;
            }

            m_Main.m_nMatchMode = nMatch;
            return true;

        }

        /// <summary>
        /// Searches for the selected text in a new tab with match mode nMatch and dictionary id 0,
        /// then puts back the previous mode and dictionary id. The order matters, because Search
        /// runs with the mode, id and search box text set here.
        /// </summary>
        public bool OnSelectionSearch(int nMatch)
        {
            int nOldMode = m_Main.m_nMatchMode;
            int oldid = m_Main.m_nCurDicID;
            m_Main.m_nCurDicID = 0;
            this.ChangeMatchMode(nMatch);
            int nCurTabId = GetCurTabId();
            string strWord = GetSelectionText(nCurTabId);
            // Makes the result open in a new tab.
            m_fAddTab = true;
            m_Main.m_CTextBox.m_Textbox.Text = strWord;
            // The remembered previous word is cleared before Search runs.
            m_Main.m_strOldSearchWord = "";
            m_Main.Search();
            ChangeMatchMode(nOldMode);
            m_Main.m_nCurDicID = oldid;
            return true;
        }

        /// <summary>
        /// Runs a named command on the current tab: print preview, find, one of the selection
        /// searches, or otherwise the document's ExecCommand with strCmd, such as "Copy". It
        /// returns false only when there is no document.
        /// </summary>
        public bool WebBrowserCommand(string strCmd)
        {
            int nCurTabId = GetCurTabId();
            if (m_WebBrowserArr[nCurTabId].Document == null)
                return false;

            if (strCmd == "PrintPreview")
            {
                m_WebBrowserArr[nCurTabId].ShowPrintPreviewDialog();
            }
            else if (strCmd == "SelectionSearch")
            {
                // Unlike the SelectionSearch variants below, this keeps the current match mode and
                // dictionary and doesn't request a new tab.
                string strWord = GetSelectionText(nCurTabId);
                m_Main.m_CTextBox.m_Textbox.Text = strWord;
                m_Main.Search();
            }
            else if (strCmd == "Find")
            {
                OnFind();
            }
            else if (strCmd == "SelectionSearchAI")
            {
                OnSelectionSearch(3);
            }
            else if (strCmd == "SelectionSearchPerfect")
            {
                OnSelectionSearch(0);
            }
            else if (strCmd == "SelectionSearchPrefix")
            {
                OnSelectionSearch(1);
            }
            else if (strCmd == "SelectionSearchSuffix")
            {
                OnSelectionSearch(2);
            }
            else if (strCmd == "SelectionSearchText")
            {
                OnSelectionSearch(4);
            }
            else if (strCmd == "SelectionSearchExlp")
            {
                OnSelectionSearch(5);
            }

            else
            {
                // Any other name goes straight to the document's ExecCommand without a value.
                m_WebBrowserArr[nCurTabId].Document.ExecCommand(strCmd, false, Type.Missing);
            }

            return true;

        }

        /// <summary>
        /// Returns the current tab's MSHTML document. Any failure, including a missing document, is
        /// rethrown as a plain Exception with a fixed message.
        /// </summary>
        private HTMLDocument GetDocument()
        {
            int nCurTabId = GetCurTabId();
            try
            {
                HTMLDocument currentDocument =
            (HTMLDocument)m_WebBrowserArr[nCurTabId].Document.DomDocument;

                return currentDocument;
            }
            catch
            {
                throw new Exception
            ("Cannot retrieve the document from the WebBrowser control");
            }
        }

        /// <summary>
        /// Invokes the Find dialog.
        /// </summary>
        public void OnFind()
        {
            IOleCommandTarget cmdTarget;
            object nullobj = new object();
            try
            {
                // The document is cast to IOleCommandTarget and sent Find from the cmdGuid command
                // group, with the same object passed as input and output. A failure shows its
                // message in a box instead of propagating.
                cmdTarget = (IOleCommandTarget)GetDocument();
                cmdTarget.Exec(ref cmdGuid,
                    (uint)MiscCommandTarget.Find,
                    0,
                    ref nullobj,
                    ref nullobj);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the WebBrowser control.
        /// </summary>
        /// <remarks>
        /// Enables keyboard commands, as defined in
        /// Internet Explorer standard keyboard shortcuts, to function in the WebBrowser control.
        /// </remarks>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PreviewKeyDownEventArgs"/> instance containing
        ///     the event data.</param>
        private void WebBrowser_PreviewKeyDown(object sender,
            PreviewKeyDownEventArgs e)
        {
            e.IsInputKey = true;
        }

        /// <summary>
        /// Command ids used with cmdGuid: Find is 1, and the next members take 2 and 3.
        /// </summary>
        private enum MiscCommandTarget
        {
            Find = 1,
            ViewSource,
            Options,
        }//MiscCommandTarget

        private static string RemoveDiacritics(string text)
        {
            string formD = text.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            foreach (char ch in formD)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(ch);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Icon labels. Each label is also the file name under Image2, and its character count
        /// picks the icon width in CleateIconList and CleateIconList2.
        /// </summary>
        public string[] m_StrArrIcons = new string[]{"名","形","自動","他動", "不規則", "フォーマル", "インフォーマル", "註", "反意", "同意", "類義", "成句", "副", "類語", "用例", "例文", "関連", "略", "臨床", "専門", "隠語", "複", "単", "連結", "通例", "米", "英", "受", "稀", "蔑", "法律", "旧", "動" };
        private bool iEvent_ondblclick(IHTMLEventObj pEvtObj)
        {
            return true;
        }
    }
}
