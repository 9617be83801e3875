/*
 * Keeps the interface language in static state and hands out translated strings by numeric id.
 * LoadLanguage lists the XML files in the Language folder beside the executable and marks the one
 * named in the saved default file. SelectLanguage then loads the chosen file into
 * _LanguageDataTable, which GetShowString searches by TID. SetControlText and SetToolTipText rely
 * on GetShowString and leave text unchanged when no table is loaded or the id is absent. Every
 * method swallows exceptions, so a failure shows only as a null result or a control whose text did
 * not change.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace SelnoRex
{
    /// <summary>
    /// 语言转换类
    /// </summary>
    public class CysabexSetLanguage
    {
        /// <summary>
        /// Set by LoadLanguage when the saved default matches a listed file, and by SelectLanguage;
        /// forms compare it with Chinese_CHS to decide whether to translate.
        /// </summary>
        public static CysabexLanguage _SelectDefaultLanguage;
        public static string _SelectLanguageFilePath;
        /// <summary>
        /// Null until SelectLanguage runs; while it is null, GetShowString returns null and no
        /// control text changes.
        /// </summary>
        public static DataTable _LanguageDataTable = null;

        /// <summary>
        /// 加载语言列表文件
        /// </summary>
        /// <returns></returns>
        public static DataTable LoadLanguage()
        {
            try
            {
                // Only .xml files directly inside the Language folder are listed. If the folder is
                // missing, this throws and the method returns null.
                string[] filelist = Directory.GetFiles(Path.Combine(Application.StartupPath, "Language"), "*.xml", SearchOption.TopDirectoryOnly);
                DataTable detable = new DataTable();
                detable.Columns.Add("LanguageName");
                detable.Columns.Add("LanguagePath");
                detable.Columns.Add("IsSelected");
                for (int i = 0; i < filelist.Length; i++)
                {
                    DataRow df = detable.NewRow();
                    // The display name is the file name without its extension, so
                    // "...\Language\English.xml" becomes "English", the value that the switch and
                    // the saved default match on.
                    df["LanguageName"] = Path.GetFileNameWithoutExtension(filelist[i].Trim());
                    df["LanguagePath"] = filelist[i].Trim();
                    df["IsSelected"]   = "False";
                    detable.Rows.Add(df);
                }
                detable.AcceptChanges();

                // This name is used when the default file is absent or cannot be read.
                string lknow = "简体中文";
                if (File.Exists(ClientStaticDataClass.GetSelnoRexDataFolder + @"\CysabexDefaultLanguage.inf"))
                {
                    StreamReader srs = null;
                    try
                    {
                        srs = new StreamReader(ClientStaticDataClass.GetSelnoRexDataFolder + @"\CysabexDefaultLanguage.inf", System.Text.Encoding.UTF8);
                        // Only the first line is read. On an empty file ReadLine returns null, so
                        // Trim throws and the catch keeps the fallback name.
                        lknow = srs.ReadLine().Trim();
                    }
                    catch
                    {
                    }
                    // The reader is disposed outside the try, so it is closed whether or not the
                    // read succeeded.
                    if (srs != null)
                    {
                        srs.Dispose();
                    }
                }
                DataRow[] QueryDT = detable.Select("LanguageName ='" + lknow + "'");
                // If no listed file has the saved name, no row is marked and
                // _SelectDefaultLanguage keeps its previous value.
                if (QueryDT.Length != 0)
                {
                    QueryDT[0]["IsSelected"] = "True";
                    // Any name other than the four known ones maps to Other.
                    switch (lknow)
                    {
                        case "简体中文":
                            _SelectDefaultLanguage = CysabexLanguage.Chinese_CHS;
                            break;
                        case "繁體中文":
                            _SelectDefaultLanguage = CysabexLanguage.Chinese_CHT;
                            break;
                        case "English":
                            _SelectDefaultLanguage = CysabexLanguage.English;
                            break;
                        case "Korea":
                            _SelectDefaultLanguage = CysabexLanguage.Korea;
                            break;
                        default:
                            _SelectDefaultLanguage = CysabexLanguage.Other;
                            break;
                    }
                }
                detable.AcceptChanges();

                return detable;
            }
            catch
            {
            }
            // Reached only after an exception, so a failed scan gives null instead of an empty
            // table.
            return null;
        }


        /// <summary>
        /// 加载选中的语言文件
        /// </summary>
        /// <param name="selectpath"></param>
        public static void SelectLanguage(string selectpath, string LanguageName)
        {
            try
            {
                // The path is stored before loading, so it stays set even if ReadXml fails.
                _SelectLanguageFilePath = selectpath;
                switch (LanguageName)
                {
                    case "简体中文":
                        _SelectDefaultLanguage = CysabexLanguage.Chinese_CHS;
                        break;
                    case "繁體中文":
                        _SelectDefaultLanguage = CysabexLanguage.Chinese_CHT;
                        break;
                    case "English":
                        _SelectDefaultLanguage = CysabexLanguage.English;
                        break;
                    case "Korea":
                        _SelectDefaultLanguage = CysabexLanguage.Korea;
                        break;
                    default:
                        _SelectDefaultLanguage = CysabexLanguage.Other;
                        break;
                }

                // The old table is disposed before it is replaced. If ReadXml throws, the new
                // table stays empty; a TID lookup on it then ends in GetShowString's catch and
                // returns null.
                if (_LanguageDataTable != null)
                {
                    _LanguageDataTable.Dispose();
                }
                _LanguageDataTable = new DataTable();
                _LanguageDataTable.ReadXml(_SelectLanguageFilePath);

            }
            catch 
            { 
            }
        }

        /// <summary>
        /// 设置窗体语言
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="showid"></param>
        public static void SetControlText(object obj, int showid)
        {
            // Passing null as the suffix adds nothing, because C# concatenation treats null as an
            // empty string.
            SetControlText(obj, showid, null);
        }

        /// <summary>
        /// 设置窗体语言
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="showid"></param>
        /// <param name="otherText"></param>
        public static void SetControlText(object obj, int showid, string otherText)
        {
            try
            {
                if (obj == null)
                {
                    return;
                }

                string showstring = GetShowString(showid);

                // A missing translation leaves the existing text, so the designer's default text
                // stays on screen.
                if (showstring == null)
                {
                    return;
                }

                // Form is tested before Control, and CysabexUserTreeNode before TreeNode, so that
                // for this node type both _TempText and Text are set. A type that matches no
                // branch is left untouched.
                if (obj is Form)
                {
                    (obj as Form).Text = showstring + otherText ;
                }
                else if (obj is Control)
                {
                    (obj as Control).Text = showstring + otherText;
                }
                else if (obj is ToolStripItem)
                {
                    (obj as ToolStripItem).Text = showstring + otherText;
                }
                else if (obj is CysabexUserTreeNode)
                {
                    (obj as CysabexUserTreeNode)._TempText = showstring + otherText;
                    (obj as CysabexUserTreeNode).Text = showstring + otherText;
                }
                else if (obj is ColumnHeader)
                {
                    (obj as ColumnHeader).Text = showstring + otherText;
                }
                else if (obj is TreeNode)
                {
                    (obj as TreeNode).Text = showstring + otherText;
                }

            }
            catch
            { 
            }
        }



        /// <summary>
        /// 设置控件的tooltip
        /// </summary>
        /// <param name="tool"></param>
        /// <param name="ct"></param>
        /// <param name="showid"></param>
        public static void SetToolTipText(ToolTip tool, Control ct, int showid)
        {
            try
            {
                string showstring = GetShowString(showid);

                if (showstring == null)
                {
                    return;
                }

                // The tooltip is set only when a translation exists; otherwise the current tooltip
                // stays.
                tool.SetToolTip(ct, showstring);

            }
            catch
            { 
            }
        }



        /// <summary>
        /// 取得显示的字符串
        /// </summary>
        /// <param name="showid"></param>
        /// <returns></returns>
        public static string GetShowString(int showid)
        {
            try
            {
                if (_LanguageDataTable == null)
                {
                    return null;
                }

                // The filter is built from the integer id, so 660 gives "TID =660". The loaded XML
                // must provide TID and Languages columns, and the first matching row wins.
                DataRow[] theQuerySql = _LanguageDataTable.Select("TID =" + showid.ToString());
                if (theQuerySql.Length == 0)
                {
                    return null;
                }

                return theQuerySql[0]["Languages"].ToString();

            }
            catch
            {
            }

            // Reached only when the lookup threw.
            return null;
        }


    
    }

}
