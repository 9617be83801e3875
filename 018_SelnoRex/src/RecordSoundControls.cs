/*
 * Lists a contact's voice messages from files in a per-user folder, where the extension marks the
 * category: .nscd for new, .nscds for heard and .nscde for sent. The radio buttons pick a
 * category, and LoadRecordSound fills the list, keeping each file's full path in the item's
 * ToolTipText and its category in the Tag. Playing copies the file to a temporary sibling and
 * plays that copy, then renames a played new message to the heard extension. _SoundPlay and
 * _TempPlayFile hold the current playback; it is stopped and the copy deleted before the next play
 * and on dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CysabexStudioClass;
using CysabexStudioClass.Sound;

namespace SelnoRex
{
    public partial class RecordSoundControls : UserControl
    {
        public MainHome MT;
        /// <summary>
        /// Names the subfolder that is listed; it must be set before the control loads, because
        /// Load reads it at once.
        /// </summary>
        public string _UserNo;
        public CysabexUserTreeNode _Utn = null;
        /// <summary>
        /// Both stay null until the first play.
        /// </summary>
        CysabexSoundPlay _SoundPlay;
        String _TempPlayFile;
        public RecordSoundControls()
        {
            InitializeComponent();
            this.Disposed += new EventHandler(RecordSoundControls_Disposed);
        }

        private void RecordSoundControls_Load(object sender, EventArgs e)
        {
            LoadRecordSound(0);
            if (CysabexSetLanguage._SelectDefaultLanguage != 0) SetLanguage();
        }

        private void RecordSoundControls_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (_SoundPlay != null)
                    _SoundPlay.stopMusic(_TempPlayFile);

                if (_TempPlayFile != null)
                    System.IO.File.Delete(_TempPlayFile);
            }
            catch { }
        }

        /// <summary>
        /// msgtype 0, 1 or 2 picks the extension pattern, and any other value falls back to new
        /// messages. Errors such as a missing folder are swallowed, which leaves the list empty.
        /// </summary>
        void LoadRecordSound(int msgtype)
        {
            try
            {
                list_RecordList.Items.Clear();
                string mypath = Path.Combine(ClientStaticDataClass.GetUserRecordSoundFolder, _UserNo);
                string getstr = "*.nscd";
                switch (msgtype)
                {
                    case 0: getstr = "*.nscd"; break;
                    case 1: getstr = "*.nscds"; break;
                    case 2: getstr = "*.nscde"; break;
                }
                foreach (string fpath in Directory.GetFiles(mypath, getstr, SearchOption.TopDirectoryOnly))
                {
                    FileInfo myfile = new FileInfo(fpath);
                    ListViewItem v = new ListViewItem();
                    v.Text = System.IO.Path.GetFileNameWithoutExtension(fpath);
                    v.ToolTipText = fpath;
                    v.ImageKey = "record";
                    // Stored as an int; _playrecord compares its ToString with "0" to recognise a
                    // new message.
                    v.Tag = msgtype;
                    ListViewItem.ListViewSubItem sv = new ListViewItem.ListViewSubItem();
                    sv.Text = myfile.CreationTime.ToString("yyyy-MM-dd HH:mm:ss");
                    v.SubItems.Add(sv);
                    list_RecordList.Items.Add(v);
                }
            }
            catch { }
        }

        public void RecveNewRecord()
        {
            try
            {
                radio_New.Checked = true;
                // Setting Checked already reloads through CheckedChanged when New was unchecked.
                // This explicit load refreshes the list even when New was already selected.
                int msgtype = int.Parse(radio_New.Tag.ToString());
                LoadRecordSound(msgtype);
            }
            catch { }
        }

        /// <summary>
        /// Shared by all three radios, whose Tag "0", "1" or "2" gives the category. CheckedChanged
        /// fires both for the radio being checked and for the one being unchecked.
        /// </summary>
        private void radio_New_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Control c = sender as Control;
                if (c == null) return;
                if (c.Tag == null) return;
                int msgtype = int.Parse(c.Tag.ToString());
                LoadRecordSound(msgtype);
            }
            catch { }
        }

        private void btn_Add_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                MT.OpenSendRecordSoundForm(_Utn);
            }
            catch { }
        }

        private void list_RecordList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            _playrecord();
        }

        private void btn_PlayRecord_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            _playrecord();
        }

        void _playrecord()
        {
            if (list_RecordList.SelectedItems.Count == 0) return;
            try
            {
                if (_SoundPlay != null)
                    _SoundPlay.stopMusic(_TempPlayFile);

                if (_TempPlayFile != null)
                    System.IO.File.Delete(_TempPlayFile);
            }
            catch { }
            string orgfile = list_RecordList.SelectedItems[0].ToolTipText;

            string extfile = ".mp3";
            if (Path.GetExtension(orgfile).ToLower() == ".nscde")
                extfile = ".wav";

            // For example, "x.nscd" plays from "x.nscd.mp3", while sent ".nscde" files play from a
            // ".wav" copy. The copy overwrites any earlier file with that name.
            _TempPlayFile = orgfile + extfile;

            try
            {
                _SoundPlay = new CysabexSoundPlay();
                System.IO.File.Copy(orgfile, _TempPlayFile, true);
                _SoundPlay.playMusic(_TempPlayFile);
                // Blocks the UI thread for one second after playback starts; the rename below runs
                // only after that.
                System.Threading.Thread.Sleep(1000);
                // A new message is marked heard by appending "s" to its extension, so "x.nscd" becomes
                // "x.nscds" and moves to the heard list. The temporary copy keeps its old name until
                // it is deleted.
                if (list_RecordList.SelectedItems[0].Tag.ToString() == "0")
                {
                    list_RecordList.SelectedItems[0].Remove();
                    System.IO.File.Move(orgfile, orgfile + "s");
                }
            }
            catch { }
        }

        private void btn_StopRecord_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (_SoundPlay != null)
            {
                _SoundPlay.stopMusic(_TempPlayFile);
            }
        }

        private void btn_DelRecord_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (list_RecordList.SelectedItems.Count == 0) return;
            string confirStr = "是否删除当前留言？";
            string errStr = "删除失败!";
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                confirStr = CysabexSetLanguage.GetShowString(531);
                errStr = CysabexSetLanguage.GetShowString(196);
            }
            DialogResult dltResult = Dialog.ShowMsgBox(confirStr, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dltResult !=DialogResult.Yes)return;
            try
            {
                // The selection is copied first, because removing items changes SelectedItems
                // while it is being walked. A failure on one file shows the warning and leaves
                // that item listed.
                Queue<ListViewItem> getlist = new Queue<ListViewItem>();
                for (int i = 0; i < list_RecordList.SelectedItems.Count; i++)
                {
                    getlist.Enqueue(list_RecordList.SelectedItems[i]);
                }
                while (getlist.Count > 0)
                {
                    ListViewItem vv = getlist.Dequeue();
                    try { File.Delete(vv.ToolTipText); vv.Remove(); }
                    catch { Dialog.ShowMsgBox(errStr, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
                }
            }
            catch
            {
                Dialog.ShowMsgBox(errStr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btn_CloseTalkManager_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Disposing raises the Disposed handler, which stops playback and deletes the
            // temporary copy.
            this.Dispose();
        }

        /// <summary>
        /// Replaces the built-in Chinese texts of the radios and column headers with strings for
        /// the chosen language. Load calls it only when that language is not 0.
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(radio_New, 533);
                CysabexSetLanguage.SetControlText(radio_Old, 534);
                CysabexSetLanguage.SetControlText(radio_Sended, 601);
                CysabexSetLanguage.SetControlText(list_RecordList.Columns[0], 535);
                CysabexSetLanguage.SetControlText(list_RecordList.Columns[1], 536);
            }
            catch { }
        }
    }
}
