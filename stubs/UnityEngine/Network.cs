// A plain stand-in for the engine's networking: a server listens over TCP on 127.0.0.1, a client
// dials loopback addresses only (this machine has no network), and RPCs run in this process.
using System;
using System.Net;
using System.Net.Sockets;

namespace UnityEngine
{
	public enum NetworkConnectionError { NoError, ConnectionFailed, TooManyConnectedPlayers, InvalidPassword, CreateSocketOrThreadFailure }

	public enum RPCMode { All }

	public record struct NetworkViewID (int id);

	public static class Network
	{
		public static bool isServer;
		internal static TcpListener server;

		// The messages arrive at the next frame.
		public static NetworkConnectionError InitializeServer (int connections, int listenPort)
		{
			try
			{
				server = new TcpListener(IPAddress.Loopback, listenPort);
				server.Start(connections);
			}
			catch (SocketException)
			{
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			isServer = true;
			Engine.Show("Server listening on 127.0.0.1:" + listenPort);
			Engine.Post("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect (string IP, int remotePort)
		{
			bool connected = false;
			if (IPAddress.TryParse(IP, out IPAddress address) && IPAddress.IsLoopback(address))
			{
				using (TcpClient client = new TcpClient())
				{
					try { connected = client.ConnectAsync(address, remotePort).Wait(1000); }
					catch (AggregateException) { }
				}
			}
			if (connected)
				Engine.Post("OnConnectedToServer");
			else
				Engine.Post("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			return NetworkConnectionError.NoError;
		}
	}

	public class NetworkView : Component
	{
		static int lastID;
		public NetworkViewID viewID = new NetworkViewID(++lastID);

		// Runs the method on the behaviours of this view's own object.
		public void RPC (string name, RPCMode mode, params object[] args) => Engine.Send(gameObject, name, args);

		public static NetworkView Find (NetworkViewID viewID) => Engine.objects.Find(g => g && g.networkView && g.networkView.viewID == viewID)?.networkView;
	}
}
