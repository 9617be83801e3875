using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CysabexStudioClass;
using CysabexStudioClass.Sound;

namespace SelnoRex
{
    /// <summary>
    /// 录制语音留言并发给联系人：麦克风录音（11025Hz 16 位单声道 PCM）存为 wav，
    /// 交给服务器（ClientRecordSoundSendTo，对方上线时取走），并存为本人语音目录\对方编号\*.nscde（留言面板的“已发送”）
    /// </summary>
    public class SendRecordSoundForm : Form
    {
        public CysabexUserTreeNode _Utn;
        private CysabexSoundOutput _SoundOutput;
        private MemoryStream _Record;
        private Button btn_Record = new Button();
        private Button btn_Stop = new Button();
        private Button btn_Send = new Button();

        public SendRecordSoundForm()
        {
            Text = "语音留言";
            ClientSize = new Size(260, 40);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            btn_Record.Text = "录音";
            btn_Stop.Text = "停止";
            btn_Send.Text = "发送";
            btn_Record.SetBounds(8, 8, 75, 24);
            btn_Stop.SetBounds(92, 8, 75, 24);
            btn_Send.SetBounds(176, 8, 75, 24);
            btn_Stop.Enabled = false;
            btn_Send.Enabled = false;
            btn_Record.Click += new EventHandler(btn_Record_Click);
            btn_Stop.Click += new EventHandler(btn_Stop_Click);
            btn_Send.Click += new EventHandler(btn_Send_Click);
            Controls.Add(btn_Record);
            Controls.Add(btn_Stop);
            Controls.Add(btn_Send);
            FormClosed += delegate { StopRecord(); };
            Load += delegate
            {
                if (_Utn != null)
                {
                    Text = "语音留言 - " + _Utn._UserTName;
                }
            };
        }

        private void btn_Record_Click(object sender, EventArgs e)
        {
            _Record = new MemoryStream();
            _SoundOutput = new CysabexSoundOutput(CysabexSecond.SampleRate11025, CysabexBits.Bits16, CysabexChannels.Mono, 2048, 3);
            _SoundOutput.OnSoundRecord += new CysabexSoundOutput.OnSoundRecordEventArgsHandler(_SoundOutput_OnSoundRecord);
            _SoundOutput.Start();
            btn_Record.Enabled = false;
            btn_Stop.Enabled = true;
            btn_Send.Enabled = true;
        }

        private void _SoundOutput_OnSoundRecord(object sender, byte[] data)
        {
            lock (_Record)
            {
                _Record.Write(data, 0, data.Length);
            }
        }

        private void StopRecord()
        {
            if (_SoundOutput == null)
            {
                return;
            }
            _SoundOutput.Stop();
            _SoundOutput.OnSoundRecord -= new CysabexSoundOutput.OnSoundRecordEventArgsHandler(_SoundOutput_OnSoundRecord);
            _SoundOutput = null;
        }

        private void btn_Stop_Click(object sender, EventArgs e)
        {
            StopRecord();
            btn_Record.Enabled = true;
            btn_Stop.Enabled = false;
        }

        private void btn_Send_Click(object sender, EventArgs e)
        {
            StopRecord();
            if (_Utn == null || _Record == null || _Record.Length == 0)
            {
                return;
            }
            try
            {
                byte[] wav = WavBytes(_Record.ToArray());
                if (!ClientServerDataClass.ClientRecordSoundSendTo(ClientStaticDataClass.UserNo, _Utn._UserNo, wav))
                {
                    Dialog.ShowMsgBox("发送失败!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                string folder = Directory.CreateDirectory(Path.Combine(ClientStaticDataClass.GetUserRecordSoundFolder, _Utn._UserNo)).FullName;
                File.WriteAllBytes(Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".nscde"), wav);
                Close();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("发送语音留言异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// PCM 数据加上 wav 文件头（11025Hz 16 位单声道）
        /// </summary>
        private static byte[] WavBytes(byte[] pcm)
        {
            WaveFormat f = new WaveFormat(11025, 16, 1);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            w.Write(36 + pcm.Length);
            w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16);
            w.Write(f.wFormatTag);
            w.Write(f.nChannels);
            w.Write(f.nSamplesPerSec);
            w.Write(f.nAvgBytesPerSec);
            w.Write(f.nBlockAlign);
            w.Write(f.wBitsPerSample);
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(pcm.Length);
            w.Write(pcm);
            w.Flush();
            return ms.ToArray();
        }
    }
}
