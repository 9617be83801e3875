/*
 * Delegate types for the events that plugins raise toward the host: sending data or files, asking
 * for user and work group lists, opening a user's message form, and resizing, moving or closing
 * the parent window.
 */
using System;

namespace PriteTix
{
    public delegate void OnSendEventArgsHandler(object sender, CysabexSendEventArgs e);
    public delegate void OnSendDataEventArgsHandler(object sender, CysabexSendDataEventArgs Datas);
    public delegate void OnSendFileEventArgsHandler(object sender, CysabexSendFileEventArgs e);
    public delegate void OnGetUserListHandler(object sender, CysabexGetWorkGroupUsersEventArgs e);
    public delegate void OnGetWorkGroupHandler(object sender, EventArgs e);
    /// <summary>
    /// Passes the user id as a bare string instead of an event-args object.
    /// </summary>
    public delegate void OnOpenUserMsgFormEventArgsHandler(object sender, string userid);
    public delegate void OnRequestSetFormSizeEventArgsHandler(object sender, System.Drawing.Size size);
    public delegate void OnRequestSetFormLocationEventArgsHandler(object sender, System.Drawing.Point point);
    public delegate void OnCloseWebPageEventArgsHandler(object sender, EventArgs e);
}
