using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BelreRio;

namespace SelnoRex
{
    /// <summary>
    /// 群组树节点：保存群组信息、未读的群消息，并打开群聊窗口
    /// </summary>
    public class CysabexMsgGroupTreeNode : TreeNode
    {
        public delegate void OnRecvMsgEventArgsHandler(object sender, SelnoRex_UserMsg_Sturct msg);

        /// <summary>
        /// 群聊窗口打开时收到的群消息
        /// </summary>
        public event OnRecvMsgEventArgsHandler OnRecvMsg;

        public MainHome MT;
        public string _MsgGroupId;
        public string _MsgGroupName;
        public string _Creater;
        /// <summary>
        /// 1 群组，2 多人通讯，3 部门
        /// </summary>
        public int _MsgGroupType;
        /// <summary>
        /// 是否接收消息提示
        /// </summary>
        public bool _MsgGroupState = true;
        public Image _ShowImage;
        public MsgGroupForm _MsgGroupForm;
        /// <summary>
        /// 未读的群消息
        /// </summary>
        public List<SelnoRex_UserMsg_Sturct> _MsgList = new List<SelnoRex_UserMsg_Sturct>();

        private CysabexUserTreeNode _MiniStn;

        /// <summary>
        /// 代表本群组的联系人节点（最近联系人、消息提示中使用；_OtherData1 与 Tag 指回本节点）
        /// </summary>
        public CysabexUserTreeNode _ShowMiniStn
        {
            get
            {
                if (_MiniStn == null)
                {
                    _MiniStn = MT.CreateNewUserTreeNode(_MsgGroupId, _MsgGroupName, UserOnlineState.Online, 2);
                    _MiniStn.ImageKey = ImageKey;
                    _MiniStn.SelectedImageKey = ImageKey;
                    _MiniStn._OtherData1 = this;
                    _MiniStn.Tag = this;
                }
                return _MiniStn;
            }
        }

        private bool FormIsOpen
        {
            get { return _MsgGroupForm != null && !_MsgGroupForm.IsDisposed && _MsgGroupForm.IsOpended; }
        }

        /// <summary>
        /// 节点文字：群名与未读数
        /// </summary>
        public void ShowText()
        {
            string t = _MsgGroupName;
            if (_MsgList.Count > 0)
            {
                t += " (" + _MsgList.Count.ToString() + ")";
            }
            if (!_MsgGroupState)
            {
                t += " [x]";
            }
            SetText(t);
        }

        private void SetText(string t)
        {
            if (TreeView != null && TreeView.InvokeRequired)
            {
                TreeView.Invoke(new MainHome.MyVoidStringFun(delegate(string s) { Text = s; }), t);
            }
            else
            {
                Text = t;
            }
        }

        /// <summary>
        /// 保存消息提示设置到服务器并刷新文字
        /// </summary>
        public void SetMsgTs()
        {
            ClientServerDataClass.ClientMsgGroupSetMsgPrompt(_MsgGroupId, ClientStaticDataClass.UserNo, _MsgGroupState ? 1 : 0);
            ShowText();
        }

        public void OpenMsgGroupForm()
        {
            if (_MsgGroupForm == null || _MsgGroupForm.IsDisposed)
            {
                _MsgGroupForm = new MsgGroupForm();
                _MsgGroupForm.MT = MT;
                _MsgGroupForm.MGn = this;
                _MsgGroupForm._MsgGroupId = _MsgGroupId;
                _MsgGroupForm.Text = _MsgGroupName;
            }
            _MsgGroupForm.Show();
            _MsgGroupForm.Activate();
        }

        /// <summary>
        /// 群资料窗口（0 资料，1 成员）
        /// </summary>
        public DialogResult OpenSetForm(int page)
        {
            MsgGroupShowInfo f = new MsgGroupShowInfo();
            f.MT = MT;
            f._MsgGroupId = _MsgGroupId;
            f.Text = _MsgGroupName;
            DialogResult r = f.ShowDialog();
            f.Dispose();
            return r;
        }

        /// <summary>
        /// 从群组中移除成员并通知他们
        /// </summary>
        public bool RemoveUser(string[] userNoList)
        {
            if (!ClientServerDataClass.ClientMsgGroupRemoveUser(_MsgGroupId, ClientStaticDataClass.UserNo, userNoList))
            {
                return false;
            }
            RemoveUserFromMsgGroup(userNoList);
            return true;
        }

        /// <summary>
        /// 通知群成员有人离开（UGOT）并刷新成员列表
        /// </summary>
        public void RemoveUserFromMsgGroup(string[] userNoList)
        {
            foreach (string userNo in userNoList)
            {
                SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                sns.Id = _MsgGroupId;
                sns.DataHead = "UGOT";
                sns.UserNo = ClientStaticDataClass.UserNo;
                sns.ToUserNo = "MsgGroup";
                sns.Detail = Encoding.UTF8.GetBytes(userNo);
                MT.SendDataToServer(sns);
            }
            if (FormIsOpen)
            {
                _MsgGroupForm.Invoke(new MainHome.MyVoid(_MsgGroupForm.LoadUserList));
            }
        }

        /// <summary>
        /// 从服务器读取本人尚未收到的群消息
        /// </summary>
        public void ReadMsgGroupMsgList()
        {
            DataTable dt = ClientServerDataClass.ClientMsgGroupGetMsgList(_MsgGroupId, ClientStaticDataClass.UserNo);
            if (dt == null)
            {
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                SelnoRex_UserMsg_Sturct um;
                object o = null;
                try
                {
                    o = SelnoRex_Standard_Class.BytesToObject(dr["MsgDetail"] as byte[]);
                }
                catch
                {
                }
                if (o is SelnoRex_UserMsg_Sturct)
                {
                    um = (SelnoRex_UserMsg_Sturct)o;
                }
                else
                {
                    um = new SelnoRex_UserMsg_Sturct();
                    um.Detail = dr["MsgDetail"] is byte[] ? Encoding.UTF8.GetString((byte[])dr["MsgDetail"]) : dr["MsgDetail"].ToString();
                    um.MsgDateTime = dr["MsgDataTime"].ToString();
                }
                um.ID = dr["MsgId"].ToString();
                um.UserNo = dr["MsgSender"].ToString();
                um.ToUserNo = _MsgGroupId;
                RecvMsg(ClientStaticDataClass.CheckUserMsg(um));
            }
        }

        /// <summary>
        /// 收到一条群消息：窗口打开时直接显示，否则排队并提示
        /// </summary>
        public void RecvMsg(SelnoRex_UserMsg_Sturct um)
        {
            if (FormIsOpen && OnRecvMsg != null)
            {
                OnRecvMsg(this, um);
                return;
            }
            lock (_MsgList)
            {
                _MsgList.Add(um);
            }
            ShowText();
        }

        /// <summary>
        /// 群聊窗口打开后显示排队的消息
        /// </summary>
        public void UserReadRecvMsg()
        {
            SelnoRex_UserMsg_Sturct[] list;
            lock (_MsgList)
            {
                list = _MsgList.ToArray();
                _MsgList.Clear();
            }
            foreach (SelnoRex_UserMsg_Sturct um in list)
            {
                if (OnRecvMsg != null)
                {
                    OnRecvMsg(this, um);
                }
            }
            ShowText();
        }

        /// <summary>
        /// 群管理员：读取待处理的入群申请并提示
        /// </summary>
        public void GetUserAddGroupRequest()
        {
            DataTable dt = ClientServerDataClass.ClientMsgGroupAddRequestGet(_MsgGroupId, ClientStaticDataClass.UserNo);
            if (dt == null)
            {
                return;
            }
            foreach (DataRow dr in dt.Rows)
            {
                OpenUserAddGroupRequestForm(dr["CId"].ToString(), dr["UserNo"].ToString(), dr["CDetail"].ToString());
            }
        }

        /// <summary>
        /// 打开入群申请处理窗口
        /// </summary>
        public void OpenUserAddGroupRequestForm(string cid, string userNo, string detail)
        {
            MT.Invoke(new MainHome.MyVoid(delegate
            {
                MsgGroupAddRequestRecvForm f = new MsgGroupAddRequestRecvForm();
                f.MT = MT;
                f.Mgn = this;
                f.Name = cid;
                f._UserNo = userNo;
                f._Detail = detail;
                f.Show();
            }));
        }

        /// <summary>
        /// 处理入群申请（CState），并把结果回复给申请人（UGAA）
        /// </summary>
        public void SetUserAddGroupRequestState(string cid, string userNo, string detail, int state)
        {
            if (!ClientServerDataClass.ClientMsgGroupAddRequestSetState(cid, _MsgGroupId, ClientStaticDataClass.UserNo, detail, state))
            {
                return;
            }
            // 同意：把申请人加入群组并通知群成员（UGAD）
            if (state == 1 && ClientServerDataClass.ClientMsgGroupAddUserTo(_MsgGroupId, ClientStaticDataClass.UserNo, new string[] { userNo }, 0))
            {
                SelnoRex_Msg_Sturct ad = new SelnoRex_Msg_Sturct();
                ad.Id = _MsgGroupId;
                ad.DataHead = "UGAD";
                ad.ToUserNo = "MsgGroup";
                ad.UserNo = ClientStaticDataClass.UserNo;
                MT.SendDataToServer(ad);
            }
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
            sns.Id = cid;
            sns.DataHead = "UGAA";
            sns.UserNo = ClientStaticDataClass.UserNo;
            sns.ToUserNo = userNo;
            sns.Detail = Encoding.UTF8.GetBytes(_MsgGroupId + "\t" + state.ToString() + "\t" + detail);
            MT.SendDataToServer(sns);
        }

        /// <summary>
        /// 关闭群聊窗口
        /// </summary>
        public void Close()
        {
            try
            {
                if (_MsgGroupForm != null && !_MsgGroupForm.IsDisposed)
                {
                    _MsgGroupForm.Close();
                }
            }
            catch
            {
            }
        }
    }
}
