// Stand-in for Photon's PhotonPeer: the TCP link to the server stand-in, read on a background thread into a queue that the main thread drains.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ExitGames.Client.Photon {
	internal enum PeerEventKind { Connected, ConnectFailed, Frame, Closed }

	internal class PeerEvent {
		public PeerEventKind kind;
		public BinaryReader frame;	// positioned after the op byte
		public byte op;
		public DisconnectCause cause;
	}

	public class PhotonPeer {
		static readonly Stopwatch clock = Stopwatch.StartNew();

		readonly ConcurrentQueue<PeerEvent> incoming = new ConcurrentQueue<PeerEvent>();
		readonly MemoryStream outgoing = new MemoryStream();
		volatile TcpClient tcp;
		volatile bool closed;

		/// <summary>Server time minus local time, learned from the Welcome answer.</summary>
		public double ServerTimeOffset { get; private set; }

		internal static double LocalTime {
			get { return clock.Elapsed.TotalSeconds; }
		}

		/// <summary>Connects to "host:port" on a background thread and says hello with the game version.</summary>
		public void Connect(string address, string version) {
			int colon = address.LastIndexOf(':');
			string host = colon < 0 ? address : address.Substring(0, colon);
			int port = colon < 0 ? 5055 : int.Parse(address.Substring(colon + 1));
			new Thread(() => Run(host, port, version)) { IsBackground = true, Name = "PhotonPeer" }.Start();
		}

		void Run(string host, int port, string version) {
			NetworkStream stream;
			BinaryReader reader;
			try {
				tcp = new TcpClient();
				tcp.NoDelay = true;
				if (!tcp.ConnectAsync(host, port).Wait(5000)) throw new IOException("connect timed out");
				stream = tcp.GetStream();
				reader = new BinaryReader(stream, Encoding.UTF8);
				double sent = LocalTime;
				Send(OpCode.Hello, w => w.Write(version));
				Flush();
				stream.ReadTimeout = 5000;
				PeerEvent welcome = ReadFrame(reader);
				if (welcome == null || welcome.op != OpCode.Welcome) throw new IOException("no welcome");
				// the server's clock stood at serverTime about halfway through the round trip
				ServerTimeOffset = welcome.frame.ReadDouble() - (sent + LocalTime) / 2;
				stream.ReadTimeout = Timeout.Infinite;
				if (closed) throw new IOException("closed while connecting");
			} catch (Exception) {
				if (tcp != null) tcp.Close();
				if (!closed) incoming.Enqueue(new PeerEvent { kind = PeerEventKind.ConnectFailed, cause = DisconnectCause.ExceptionOnConnect });
				return;
			}
			incoming.Enqueue(new PeerEvent { kind = PeerEventKind.Connected });
			DisconnectCause cause = DisconnectCause.DisconnectByServer;
			try {
				PeerEvent e;
				while ((e = ReadFrame(reader)) != null) incoming.Enqueue(e);
			} catch (Exception) {
				cause = DisconnectCause.InternalReceiveException;
			}
			if (!closed) incoming.Enqueue(new PeerEvent { kind = PeerEventKind.Closed, cause = cause });
		}

		// null at the end of the stream
		static PeerEvent ReadFrame(BinaryReader reader) {
			byte[] head = reader.ReadBytes(4);
			if (head.Length < 4) return null;
			int length = BinaryPrimitives.ReadInt32LittleEndian(head);
			byte[] body = reader.ReadBytes(length);
			if (body.Length < length || length < 1) return null;
			BinaryReader frame = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
			return new PeerEvent { kind = PeerEventKind.Frame, op = frame.ReadByte(), frame = frame };
		}

		internal bool TryDequeue(out PeerEvent e) {
			return incoming.TryDequeue(out e);
		}

		/// <summary>Queues a frame; Flush sends what is queued.</summary>
		internal void Send(byte op, Action<BinaryWriter> body) {
			lock (outgoing) {
				BinaryWriter w = new BinaryWriter(outgoing, Encoding.UTF8);
				long start = outgoing.Position;
				w.Write(0);
				w.Write(op);
				if (body != null) body(w);
				w.Flush();
				long end = outgoing.Position;
				outgoing.Position = start;
				w.Write((int)(end - start - 4));
				w.Flush();
				outgoing.Position = end;
			}
		}

		internal void Flush() {
			lock (outgoing) {
				if (outgoing.Length == 0) return;
				try {
					if (!closed && tcp != null && tcp.Connected) tcp.GetStream().Write(outgoing.GetBuffer(), 0, (int)outgoing.Length);
				} catch (Exception) {
					// the reader thread reports the broken link
				}
				outgoing.SetLength(0);
			}
		}

		/// <summary>Closes the link; nothing more is reported from it.</summary>
		internal void Close() {
			if (closed) return;
			Flush();
			closed = true;
			try {
				if (tcp != null) tcp.Close();
			} catch (Exception) {
			}
		}
	}
}
