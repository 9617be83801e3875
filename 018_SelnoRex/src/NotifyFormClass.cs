/*
 * Polls the server for the signed-in user's announcements, sorts them by time and, for each id not
 * yet seen in this process, plays a sound and opens a full window or a small notice on the main
 * window's thread. MT must be set before polling starts.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SelnoRex
{
    /// <summary>
    /// 公告提醒窗体类
    /// </summary>
    public class NotifyFormClass
    {
        /// <summary>
        /// Ids already announced; an id is removed only when its window or notice fails to open, so
        /// each announcement is shown at most once per run.
        /// </summary>
        static List<string> reclist = new List<string>();
        public static MainHome MT;
        /// <summary>
        /// 取得最新的公告
        /// </summary>
        public static void GetNewNotifyList()
        {
            try
            {
                if (!ClientStaticDataClass.ServerOnline) return;
                DataTable dt = ClientServerDataClass.ClinetNotifyGetNewList(ClientStaticDataClass.UserNo);
                if (dt == null)
                {
                    return;
                }
                // The ascending sort means the oldest of several new announcements opens first.
                dt.DefaultView.Sort = "NotifyDateTime";
                for (int r = 0; r < dt.DefaultView.Count; r++)
                {
                    if (!reclist.Contains(dt.DefaultView[r]["NotifyId"].ToString()))
                    {
                        // The id is recorded before opening; if the window or notice fails to open
                        // the id is removed again so a later poll retries it.
                        reclist.Add(dt.DefaultView[r]["NotifyId"].ToString());
                        ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.Notify);
                        // Only 1 opens the full window; other numbers give the small notice, and a
                        // non-numeric value throws and is logged below.
                        if (Convert.ToInt32(dt.DefaultView[r]["NotifyForce"]).ToString() == "1")
                        {
                            // Invoke runs the opener on MT's thread and waits for it.
                            MT.Invoke(new MainHome.MyVoidStringFun(OpenNotifyShowForm), dt.DefaultView[r]["NotifyId"].ToString());
                        }
                        else
                        {
                            MT.Invoke(new MainHome.MyVoidDStringFun(OpendNotifyMiniForm), dt.DefaultView[r]["NotifyId"].ToString(), dt.DefaultView[r]["NotifyTitle"].ToString());
                        }
                    }
                }
                dt.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("下载公告异常:"+ex.ToString());
            }
        }
        static void OpenNotifyShowForm(string id)
        {
            try
            {
                NotifyNew N = new NotifyNew()
                {
                    _Nid = id,
                    MT = MT,
                    StartPosition = FormStartPosition.CenterScreen
                };
                N.Show();
            }
            catch (Exception ex)
            {
                reclist.Remove(id);
                ClientStaticDataClass.LogWrite("打开公告异常:" + ex.ToString());
            }
        }
        static void OpendNotifyMiniForm(string id, string title)
        {
            try
            {
                NotifyMidiForm m = new NotifyMidiForm()
                {
                    _Id = id,
                    _Title = title,
                    MT = MT
                };
                m.StartToShow(title);
                try
                {
                    BririTo.CysabexForm.CysabexWindows.ShowWindow(m.Handle, 8);
                }
                catch (TypeLoadException)
                {
                    // no user32 (Mono on X11: DllNotFound or EntryPointNotFound): the notice is already shown
                }
                // This second sound plays only for small notices.
                ClientStaticDataClass.PlaySound(ClientStaticDataClass.SoundType.SystemMsg);
            }
            catch (Exception ex)
            {
                reclist.Remove(id);
                ClientStaticDataClass.LogWrite("打开公告异常:" + ex.ToString());
            }
        }
    }
}
