/*
 * Plain data holders: per-connection socket, receive and send state, plus an integer flag object
 * that starts at zero.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace ASTServer
{

    public class StateObject
    {
        public Socket workSocket = null;
        /// <summary>
        /// Not allocated here, so it stays null until something assigns it.
        /// </summary>
        public byte[] buffer;
        public StringBuilder sb = new StringBuilder();
        public string send_buffer;
    }

    public class WaitFlgObject
    {
        public Int32 Flg;
        public WaitFlgObject() { this.Flg = 0; }
    }
}
