/*
 * Stand-in for the game server: reads the client's frames (16-byte big-endian header: total
 * length, command, body length, flags; protobuf body) and answers each request from its content.
 * Players, real-name records and tables live in memory for as long as the server runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;
using ProtocolCs;

namespace Servers
{
    public static class Frame
    {
        /// <summary>Bodies longer than this go out zlib-compressed with flag 1.</summary>
        public const int CompressAbove = 256;

        public static byte[] Build(CS_CMD_ID cmd, IMessage body)
        {
            byte[] data = body == null ? new byte[0] : body.ToByteArray();
            int flags = 0;
            if (data.Length > CompressAbove)
            {
                var packed = new MemoryStream();
                using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true)) z.Write(data, 0, data.Length);
                data = packed.ToArray();
                flags = 1;
            }
            var frame = new byte[16 + data.Length];
            int[] head = { frame.Length, (int)cmd, data.Length, flags };
            for (int i = 0; i < 4; i++) BitConverter.GetBytes(IPAddress.HostToNetworkOrder(head[i])).CopyTo(frame, i * 4);
            data.CopyTo(frame, 16);
            return frame;
        }

        /// <summary>Reads one frame; null at the end of the stream.</summary>
        public static byte[] Read(Stream input, out CS_CMD_ID cmd, out int flags)
        {
            cmd = 0; flags = 0;
            byte[] head = ReadExactly(input, 16);
            if (head == null) return null;
            int total = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 0));
            cmd = (CS_CMD_ID)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 4));
            flags = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 12));
            if (total < 16) throw new InvalidDataException("invalid packet length " + total);
            return ReadExactly(input, total - 16);
        }

        static byte[] ReadExactly(Stream input, int count)
        {
            var buffer = new byte[count];
            for (int done = 0, n; done < count; done += n)
                if ((n = input.Read(buffer, done, count - done)) <= 0) return null;
            return buffer;
        }
    }

    public class Player
    {
        public ulong Id;
        public string UniqueId = Guid.NewGuid().ToString("N");
        public string OpenId = "", NickName = "", HeadUrl = "";
        public int Gender;
        public long Diamond = 100, Gold = 1000;
        public string IdCard = "";
        public int Age;
        public int TotalScore;
        public Table Table;
        public Session Session;
    }

    public class Table
    {
        public ulong Id;
        public Board Board;
        public int Stat;
        public int Score, LastChange;
        public bool Away;
        public DateTime EndAt;
        public Timer Timer;
    }

    public class GameServer
    {
        public readonly TcpListener Listener;
        public readonly int GameSeconds;
        public readonly string UpdateUrl;
        public readonly int Version;
        public readonly string UpdateFolder;
        readonly Dictionary<ulong, Player> players = new Dictionary<ulong, Player>();
        readonly Dictionary<string, Player> weixin = new Dictionary<string, Player>();
        readonly List<Session> sessions = new List<Session>();
        ulong nextWeixinId = 80000001, nextTableId = 1001;
        public readonly Random Random = new Random();

        public GameServer(int port, int gameSeconds, string updateUrl, string updateFolder, int version)
        {
            Listener = new TcpListener(IPAddress.Loopback, port);
            GameSeconds = gameSeconds; UpdateUrl = updateUrl; UpdateFolder = updateFolder; Version = version;
        }

        public void Start()
        {
            Listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = Listener.AcceptTcpClient(); } catch (SocketException) { return; } catch (ObjectDisposedException) { return; }
                    var session = new Session(this, client);
                    lock (this) sessions.Add(session);
                    new Thread(session.Run) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => Listener.Stop();

        public void Kick(int reason)
        {
            lock (this) foreach (var s in sessions.ToArray()) s.Send(CS_CMD_ID.DEF_CMD_CS_SERVER_KICK_NTF, new server_kick_ntf { Reason = reason });
        }

        public void Drop()
        {
            lock (this) foreach (var s in sessions.ToArray()) s.Close();
        }

        public Player Find(ulong id) { lock (this) return players.TryGetValue(id, out var p) ? p : null; }

        internal void Closed(Session session) { lock (this) sessions.Remove(session); }

        /// <summary>Finds or makes the player of a login; null when the login is refused.</summary>
        internal Player Login(login_req req)
        {
            lock (this)
            {
                Player p;
                switch (req.LoginType)
                {
                    case 1:
                        if (req.AvatarId < 90000001) return null;
                        if (!players.TryGetValue(req.AvatarId, out p))
                            players[req.AvatarId] = p = new Player { Id = req.AvatarId, NickName = "游客" + req.AvatarId };
                        return p;
                    case 2:
                        if (req.OpenId == "") return null;
                        if (!weixin.TryGetValue(req.OpenId, out p))
                            players[nextWeixinId] = weixin[req.OpenId] = p = new Player { Id = nextWeixinId++, OpenId = req.OpenId };
                        p.NickName = req.NickName; p.HeadUrl = req.HeadUrl; p.Gender = req.Gender;
                        return p;
                    default:
                        return players.TryGetValue(req.AvatarId, out p) && p.UniqueId == req.UniqueId ? p : null;
                }
            }
        }

        internal Table NewTable() { lock (this) return new Table { Id = nextTableId++, Board = new Board(Random) }; }
    }
}
