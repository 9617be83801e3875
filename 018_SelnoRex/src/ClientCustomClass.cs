using System;
using System.Collections.Generic;
using BelreRio;

namespace SelnoRex
{
    public class ClientCustomClass
    {

        /// <summary>
        /// Null until the first GetCustomDataTable call; after that the same table is returned for
        /// the rest of the process.
        /// </summary>
        private static System.Data.DataTable _CusDt = null;

        /// <summary>
        /// Builds the table once: text columns default to string, and the three panel columns are
        /// typed bool. The column names are the keys every lookup below uses, so renaming one means
        /// changing its readers too.
        /// </summary>
        private static System.Data.DataTable GetCustomDataTable()
        {
            if (_CusDt == null)
            {
                _CusDt = new System.Data.DataTable("定制用户");
                _CusDt.Columns.Add("客户编号");
                _CusDt.Columns.Add("客户名称");
                _CusDt.Columns.Add("客户端软件名称");
                _CusDt.Columns.Add("版权信息");
                _CusDt.Columns.Add("客户网站");
                _CusDt.Columns.Add("服务器地址");
                _CusDt.Columns.Add("禁用控件");
                _CusDt.Columns.Add("隐藏控件");
                // Because these columns are bool, ToString on a set cell gives "True" or "False",
                // which bool.Parse in the IsShow methods reads back. An unset cell is DBNull,
                // whose ToString is "".
                _CusDt.Columns.Add("收藏", typeof(bool));
                _CusDt.Columns.Add("首页", typeof(bool));
                _CusDt.Columns.Add("插件", typeof(bool));
                _CusDt.Columns.Add("有效期");

                // The same DataRow variable is reused for each customer; every row is created with
                // NewRow and then added with Rows.Add.
                System.Data.DataRow newrow = null;
                newrow = _CusDt.NewRow();
                // The lookup is an exact string comparison against SelnoRex_Custom_Class.ID, so a
                // row only applies when the ID matches this text exactly.
                newrow["客户编号"] = "52bcdf0f-fabc-4961-ad42-939062b70c77";
                newrow["客户名称"] = "示例客户甲";
                newrow["客户端软件名称"] = "示例通讯甲";
                newrow["版权信息"] = "示例客户甲";
                newrow["客户网站"] = "http://www.customer-a.example/";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                // A hidden-control entry holds a single value with no ';', so GetHideControls
                // turns it into a one-item list.
                newrow["隐藏控件"] = "18b3eb4e-051b-4040-9030-a0faf4380659";
                newrow["收藏"] = true;
                newrow["插件"] = false;
                newrow["首页"] = true;
                newrow["有效期"] = "2013-09-17";
                _CusDt.Rows.Add(newrow);

                newrow = _CusDt.NewRow();
                newrow["客户编号"] = "362bdf8e-5a02-48d8-abd3-bfaf85e125e4";
                newrow["客户名称"] = "示例客户乙";
                newrow["客户端软件名称"] = "示例通讯乙";
                newrow["版权信息"] = "示例客户乙";
                newrow["客户网站"] = "http://customer-b.example/";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                newrow["隐藏控件"] = "18b3eb4e-051b-4040-9030-a0faf4380659";
                newrow["收藏"] = true;
                newrow["插件"] = false;
                newrow["首页"] = false;
                newrow["有效期"] = "2013-09-17";
                
                _CusDt.Rows.Add(newrow);

                newrow = _CusDt.NewRow();
                newrow["客户编号"] = "a0b46edc-68d7-40e9-bb89-58dd3c82bbb2";
                newrow["客户名称"] = "示例客户丙";
                newrow["客户端软件名称"] = "示例通讯丙";
                newrow["版权信息"] = "示例客户丙";
                newrow["客户网站"] = "http://10.73.164.3";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                newrow["隐藏控件"] = "";
                newrow["收藏"] = true;
                newrow["插件"] = false;
                newrow["首页"] = true;
                newrow["有效期"] = "2013-09-17";
                _CusDt.Rows.Add(newrow);


                // Marks the rows added so far as Unchanged; rows added after this point stay Added
                // until the second AcceptChanges at the end.
                _CusDt.AcceptChanges();

                newrow = _CusDt.NewRow();
                newrow["客户编号"] = "9ad79caa-d734-4b00-8f48-ea29d87876d8";
                newrow["客户名称"] = "示例客户丁";
                newrow["客户端软件名称"] = "示例通讯丁";
                newrow["版权信息"] = "示例客户丁通讯办公系统";
                newrow["客户网站"] = "http://10.73.164.3";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                newrow["隐藏控件"] = "";
                newrow["收藏"] = true;
                newrow["插件"] = false;
                newrow["首页"] = true;
                newrow["有效期"] = "2014-03-17";

                _CusDt.Rows.Add(newrow);


                newrow = _CusDt.NewRow();
                newrow["客户编号"] = "a1aa6792-5297-4c9b-bcd7-e3bb19942e2f";
                newrow["客户名称"] = "示例客户戊";
                newrow["客户端软件名称"] = "首问责任信息管理系统";
                newrow["版权信息"] = "示例客户戊";
                // A single space is not an empty string, and GetSoftLinkURL returns this column
                // without any check, so this customer gets " " rather than the default site.
                newrow["客户网站"] = " ";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                newrow["隐藏控件"] = "";
                newrow["收藏"] = true;
                newrow["插件"] = false;
                newrow["首页"] = true;
                newrow["有效期"] = "2014-08-17";

                _CusDt.Rows.Add(newrow);

                newrow = _CusDt.NewRow();
                newrow["客户编号"] = "65518593-71f4-44b6-ad21-855746144886";
                newrow["客户名称"] = "示例客户己";
                newrow["客户端软件名称"] = "示例通讯己";
                newrow["版权信息"] = "示例客户己";
                newrow["客户网站"] = "http://10.49.33.15/default.aspx";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                newrow["隐藏控件"] = "";
                newrow["收藏"] = true;
                newrow["插件"] = false;
                newrow["首页"] = true;
                newrow["有效期"] = "2014-10-17";

                _CusDt.Rows.Add(newrow);


                newrow = _CusDt.NewRow();
                newrow["客户编号"] = "4304bae1-9c19-49cc-9055-d5e588be091f";
                newrow["客户名称"] = "示例客户庚";
                newrow["客户端软件名称"] = "示例通讯庚";
                newrow["版权信息"] = "Copyright © 2013-2023 示例客户庚";
                newrow["客户网站"] = "http://www.customer-g.example";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                newrow["隐藏控件"] = "";
                newrow["收藏"] = true;
                newrow["插件"] = true;
                newrow["首页"] = false;
                newrow["有效期"] = "2014-11-17";

                _CusDt.Rows.Add(newrow);



                 newrow = _CusDt.NewRow();
                newrow["客户编号"] = "3f82ee86-2cbc-4c22-b1bb-78cba5cb1638";
                newrow["客户名称"] = "示例客户辛";
                newrow["客户端软件名称"] = "示例通讯辛";
                newrow["版权信息"] = "示例客户辛";
                newrow["客户网站"] = " ";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                newrow["隐藏控件"] = "";
                newrow["收藏"] = true;
                newrow["插件"] = false;
                newrow["首页"] = false;
                newrow["有效期"] = "2014-12-17";

                _CusDt.Rows.Add(newrow);



                newrow = _CusDt.NewRow();
                newrow["客户编号"] = "1e7fd8a3-9cf1-4aa8-9645-3a62ca772d28";
                newrow["客户名称"] = "示例客户壬";
                newrow["客户端软件名称"] = "网点业务支持系统";
                newrow["版权信息"] = "示例客户壬";
                newrow["客户网站"] = "示例客户壬";
                newrow["服务器地址"] = "";
                newrow["禁用控件"] = "";
                newrow["隐藏控件"] = "";
                newrow["收藏"] = true;
                newrow["插件"] = false;
                newrow["首页"] = true;
                newrow["有效期"] = "2015-12-17";

                _CusDt.Rows.Add(newrow);

                // Commits the remaining rows, so the cached table holds no pending changes when it
                // is returned.
                _CusDt.AcceptChanges();

            }
            return _CusDt;
        }
        /// <summary>
        /// 获取客户信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private static System.Data.DataRow GetCustomDataRow(string id)
        {
            // Builds a DataTable filter expression. Doubling single quotes keeps an ID containing
            // ' inside the string literal: a'b becomes 客户编号='a''b'. A null ID becomes '', which
            // matches no row because every row has a non-empty ID.
            System.Data.DataRow[] drs = GetCustomDataTable().Select("客户编号='" + (id == null ? "" : id.Replace("'", "''")) + "'");
            // No match returns null, which every caller treats as the default, non-customised
            // build.
            if (drs.Length == 0)
            {
                return null;
            }
            else
            {
                // If two rows ever share an ID, the one added first is used.
                return drs[0];
            }
        }


        /// <summary>
        /// Returns true only when the current ID matches a row. Any exception, including one from
        /// reading the ID, gives false.
        /// </summary>
        public static bool GetIsCustomVersion()
        {
            try
            {
                string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
                System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
                if (dr1 != null)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;

        }

        #region 获取客户端软件信息

        #region 获取软件标题
        /// <summary>
        /// 获取软件标题
        /// </summary>
        /// <returns></returns>
        public static string GetSoftTitle()
        {

            // Unlike GetSoftLinkURL, this method and the ones after it have no try block, so an
            // exception from reading the ID or from the lookup reaches the caller.
            string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
            System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
            if (dr1 != null)
            {

                return dr1["客户端软件名称"].ToString();
            }
            // The fallback title depends on the selected language. Korea and any unlisted language
            // get the same text as traditional Chinese, and English and Other share the English
            // text.
            switch (CysabexSetLanguage._SelectDefaultLanguage)
            {
                case CysabexLanguage.Chinese_CHS:
                    {
                        return "布谷鸟 2023";
                    }
                case CysabexLanguage.Chinese_CHT:
                    {
                        return "布谷鳥 2023";
                    }
                case CysabexLanguage.English:
                    {
                        return "SelnoRex 2023";
                    }
                case CysabexLanguage.Korea:
                    {
                        return "布谷鳥 2023";
                    }
                case CysabexLanguage.Other:
                    {
                        return "SelnoRex 2023";
                    }
                default:
                    {
                        return "布谷鳥 2023";
                    }
            }
        }
        #endregion

        #region 获取公司名称
        /// <summary>
        /// 获取公司名称
        /// </summary>
        /// <returns></returns>
        public static string Company()
        {
            string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
            System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
            if (dr1 != null)
            {
                // An empty customer name falls through to the language-based default instead of
                // being returned.
                if (dr1["客户名称"].ToString() != "")
                {
                    return dr1["客户名称"].ToString();
                }
            }
            // Both Chinese languages get one default name; every other language gets the other.
            switch (CysabexSetLanguage._SelectDefaultLanguage)
            {
                case CysabexLanguage.Chinese_CHS:
                    {
                        return "quarotec";
                    }
                case CysabexLanguage.Chinese_CHT:
                    {
                        return "quarotec";
                    }
                default:
                    {
                        return "CysabexStudio";
                    }
            }
        }
        #endregion

        /// <summary>
        /// 获取版权信息
        /// </summary>
        /// <returns></returns>
        public static string Copyright()
        {
            string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
            System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
            if (dr1 != null)
            {
                if (dr1["版权信息"].ToString() != "")
                {
                    return dr1["版权信息"].ToString();

                }
            }
            return "Copyright © 2003-2022 Cysabex Studio";

        }


        #region 获取软件下载地址信息
        /// <summary>
        /// 获取软件下载地址信息
        /// </summary>
        /// <returns></returns>
        public static string GetSoftLinkURL()
        {
            // Any exception, including one from reading the ID, falls back to the default site.
            try
            {
                string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
                System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
                if (dr1 != null)
                {
                    // This value is returned exactly as stored, even when it is blank or holds
                    // plain text rather than an address.
                    return dr1["客户网站"].ToString();
                }
            }
            catch { }
            return "http://www.cysabex.example";
        }
        #endregion

        #region 是否显示首页文本框
        /// <summary>
        /// 是否显示首页文本框
        /// </summary>
        /// <returns></returns>
        public static bool IsShowHomePage()
        {
            string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
            System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
            // A non-custom build always shows the home page.
            if (dr1 == null)
            {
                return true;
            }
            else
            {
                // A DBNull cell gives "", which is treated as shown. For example, customer 乙's row
                // stores false, so the method returns false.
                if (dr1["首页"].ToString() != "")
                {
                    // Parses the "True" or "False" produced by the bool column. Text in any other
                    // form would make bool.Parse throw, and that exception reaches the caller.
                    return bool.Parse(dr1["首页"].ToString());
                }
                else
                {
                    return true;
                }
            }
        }

      
        /// <summary>
        /// 设置首页文本框的文本内容
        /// </summary>
        /// <param name="_TextBox"></param>
        public static void SetHomePageText(System.Windows.Forms.RichTextBox _TextBox)
        {
            // Only custom builds load the RTF file, so the default build keeps whatever text the
            // box already has.
            if (!GetIsCustomVersion()) return;

            // The file is looked for next to the executable; if it is missing, the text box is
            // left unchanged.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\HomePageText.rtf"))
            {
                _TextBox.LoadFile(System.Windows.Forms.Application.StartupPath + "\\HomePageText.rtf");
            }
        }
        #endregion

        #endregion

        #region 是否显示插件栏

        /// <summary>
        /// 是否显示插件栏
        /// </summary>
        /// <returns></returns>
        public static bool IsShowPlugin()
        {
            string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
            System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
            // With no matching row the plugin bar shows. Most customer rows store false, so it is
            // hidden for them; customer 庚 stores true.
            if (dr1 == null)
            {
                return true;
            }
            else
            {
                if (dr1["插件"].ToString() != "")
                {
                    return bool.Parse(dr1["插件"].ToString());
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #region 是否显示收藏栏

        /// <summary>
        /// 是否显示收藏栏
        /// </summary>
        /// <returns></returns>
        public static bool IsShowCollect()
        {
            string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
            System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
            // Works like IsShowHomePage but reads the 收藏 column; every customer row stores true.
            if (dr1 == null)
            {
                return true;
            }
            else
            {
                if (dr1["收藏"].ToString() != "")
                {
                    return bool.Parse(dr1["收藏"].ToString());
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #region 可用控件和使用排序号码
        /// <summary>
        /// Cache for GetEnabledControls. Once built, the same list instance is returned to every
        /// caller, even if the ID later changes.
        /// </summary>
        private static List<string> _EnabledControls = null;
        /// <summary>
        /// 可用控件和使用排序号码
        /// </summary>
        /// <returns></returns>
        public static List<string> GetEnabledControls()
        {
            if (_EnabledControls != null) return _EnabledControls;
            // The list is assigned before the lookup, so a missing row or an exception still
            // caches an empty list, and the lookup is never tried again.
            _EnabledControls = new List<string>();
            try
            {
                string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
                System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
                if (dr1 == null)
                {
                    return _EnabledControls;
                }
                else
                {
                    // Splitting an empty string gives one empty element, so a customer with no
                    // disabled controls gets the list [""] rather than an empty list. For example,
                    // "a;b" gives ["a","b"].
                    string[] controls = dr1["禁用控件"].ToString().Split(';');
                    foreach (string str in controls)
                    {
                        _EnabledControls.Add(str);
                    }
                }
            }
            catch { }
            return _EnabledControls;
        }
        /// <summary>
        /// Cache for GetHideControls, built once in the same way as _EnabledControls.
        /// </summary>
        private static List<string> _HideControlsList = null;
        /// <summary>
        /// 不显示的控件
        /// </summary>
        /// <returns></returns>
        public static List<string> GetHideControls()
        {
            if (_HideControlsList != null) return _HideControlsList;
            // Assigned before the lookup for the same reason as in GetEnabledControls: any failure
            // leaves an empty list cached for good.
            _HideControlsList = new List<string>();
            try
            {
                string clientidentityhex = SelnoRex_Custom_Class.SelnoRex_Custom_Class.ID;
                System.Data.DataRow dr1 = GetCustomDataRow(clientidentityhex);
                if (dr1 == null)
                {
                    return _HideControlsList;
                }
                else
                {
                    // An entry with no ';' becomes a one-item list. An empty column becomes [""],
                    // the same as in GetEnabledControls.
                    string[] controls = dr1["隐藏控件"].ToString().Split(';');
                    foreach (string str in controls)
                    {
                        _HideControlsList.Add(str);
                    }
                }
            }
            catch { }
            return _HideControlsList;
        }
        #endregion


        public static string CustomSkin = null;

        /// <summary>
        /// 是否显示主菜单
        /// </summary>
        public static bool ShowMainMenu = true;

        /// <summary>
        /// 是否显示快捷
        /// </summary>
        public static bool ShowShortMenu = false;

    }
}
