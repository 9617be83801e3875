/*
 * Gives public, read-only access to icons and images held by the internal Library resource class,
 * which other assemblies cannot see. Each getter forwards to one Library property, which asks the
 * shared ResourceManager for the named object on every access, using Library.Culture. Nothing is
 * cached at this level.
 */
using System.Drawing;

namespace JalleVik
{
    public class JalleVik_Class
    {
        /// <summary>
        /// If the named resource is absent, ResourceManager.GetObject yields null, and the cast
        /// passes that null on to the caller.
        /// </summary>
        public static System.Drawing.Icon GetIcon_NoIcon
        {
            get
            {
                return JalleVik.Library.noicon;
            }
        }
        public static System.Drawing.Icon GetIcon_Icon
        {
            get
            {
                return JalleVik.Library.CysabexStudio;
            }
        }
        public static System.Drawing.Icon GetIcon_SystemMsgIcon
        {
            get
            {
                return JalleVik.Library.MsgManagerButton;
            }
        }
        
        /// <summary>
        /// The Library members behind these Image properties are typed Bitmap and are returned
        /// through an implicit upcast to Image, so callers needing Bitmap members must cast back.
        /// </summary>
        public static System.Drawing.Image GetImage_Normal
        {
            get
            {
                return JalleVik.Library.正常;
            }
        }
        public static System.Drawing.Image GetImage_Work
        {
            get
            {
                return JalleVik.Library.正忙;
            }
        }
        public static System.Drawing.Image GetImage_Outline
        {
            get
            {
                return JalleVik.Library.掉线;
            }
        }
        public static System.Drawing.Image GetImage_Hide
        {
            get
            {
                return JalleVik.Library.隐身;
            }
        }
        public static System.Drawing.Image GetImage_SystemMsg
        {
            get
            {
                return JalleVik.Library.系统消息;
            }
        }
        public static System.Drawing.Image GetImage_Logo
        {
            get
            {
                return JalleVik.Library.logins;
            }
        }
        public static System.Drawing.Image GetLeftButtonImage
        {
            get
            {
                return JalleVik.Library.标签图标;
            }
        }

        public static System.Drawing.Image GetShortButtonImage
        {
            get
            {
                return JalleVik.Library.ShortBotton;
            }
        }
        public static System.Drawing.Image GetNoneUserIconImage
        {
            get
            {
                return JalleVik.Library.None;
            }
        }
    }
}
