using System;
using System.Data;
using System.Windows.Forms;
using CysabexStudioClass;

namespace SelnoRex
{
    /// <summary>
    /// 当前用户角色的权限项（RoleTableItem: RoleItemName, RoleItemValue）
    /// </summary>
    public static class SelnoRex_UserRole_Class
    {
        private static DataTable _RoleItems;
        private static string _RoleId;

        private static string GetRoleItemValue(string itemName)
        {
            try
            {
                if (_RoleItems == null || _RoleId != ClientStaticDataClass.UserRole)
                {
                    _RoleId = ClientStaticDataClass.UserRole;
                    _RoleItems = ClientServerDataClass.ClientUserRoleGet(_RoleId);
                }
                if (_RoleItems == null)
                {
                    return null;
                }
                foreach (DataRow dr in _RoleItems.Rows)
                {
                    if (dr["RoleItemName"].ToString() == itemName)
                    {
                        return dr["RoleItemValue"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("读取角色权限异常:" + ex.ToString());
            }
            return null;
        }

        private static bool ToBool(string value, bool none)
        {
            if (value == null)
            {
                return none;
            }
            bool b;
            if (bool.TryParse(value.Trim(), out b))
            {
                return b;
            }
            return value.Trim() == "1";
        }

        /// <summary>
        /// 权限项为真时返回 true；角色中没有该项时返回 false
        /// </summary>
        public static bool GetRoleItemBoolValue(string itemName)
        {
            return ToBool(GetRoleItemValue(itemName), false);
        }

        /// <summary>
        /// 同 GetRoleItemBoolValue，但角色中没有该项时返回 true
        /// </summary>
        public static bool GetRoleItemBoolValuePro(string itemName)
        {
            return ToBool(GetRoleItemValue(itemName), true);
        }

        /// <summary>
        /// 整数权限项，没有或无法解析时返回 0
        /// </summary>
        public static int GetRoleItemIntValue(string itemName)
        {
            int v;
            return int.TryParse(GetRoleItemValue(itemName), out v) ? v : 0;
        }

        public static void ShowFalseMsgBox()
        {
            Dialog.ShowMsgBox("您没有此项操作的权限!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
