/*
 * Carries out one TCP exchange with a fixed server. The constructor stores the bytes and the
 * result delegate, creates the socket and starts a background thread running ReceiveSocket. That
 * thread begins an asynchronous connect, whose callback sends the bytes, and waits up to 10
 * seconds. It then starts a receive chain in which each ReceiveCallback appends a chunk and begins
 * the next read until the server closes its side. The collected bytes and their count then reach
 * the delegate; timeouts and errors report (null, 0) instead, some of them through ReportResult,
 * which forwards only its first call.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Security.Cryptography;
using LitJson;
using System.IO;

public class StateObject
{
    // Client  socket.
    public Socket workSocket = null;
    // Size of receive buffer.
    public const int BufferSize = 256;
    // Receive buffer.
    public byte[] buffer = new byte[BufferSize];

    /// <summary>
    /// Running count of bytes appended to receivedStream. The delegate must use it as the length,
    /// because GetBuffer can return an array larger than the data written.
    /// </summary>
    public int totalBytesRead = 0;
    // Received data string.
	public MemoryStream receivedStream = new MemoryStream();
}
public class JFSocket
{

    private Socket clientSocket;
    private byte[] bytesToSend;

    /// <summary>
    /// The constructor parses GaltaLorService.IP itself, so assigning serverIp does not change the
    /// endpoint; serverPort is read there.
    /// </summary>
    public static string serverIp = GaltaLorService.IP;
	public static int serverPort = 9009;

    private OnResultDelegate onResultDelegate;

    private bool success = false;

    /// <summary>
    /// Stays 0 until ReportResult has forwarded a result, then becomes 1. It is set atomically
    /// because the waiting thread and receive callbacks can both report.
    /// </summary>
    private int resultReported = 0;

    private IAsyncResult resultt;


    private IPEndPoint ipEndpoint;
    public JFSocket(byte[] _bytesToSend, OnResultDelegate _onResultDelegate)
    {
        bytesToSend = _bytesToSend;
        onResultDelegate = _onResultDelegate;
        this.clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IPAddress IP = IPAddress.Parse(GaltaLorService.IP);
        this.ipEndpoint = new IPEndPoint(IP, serverPort);
        try
        {
			new Thread(new ThreadStart(ReceiveSocket)) { IsBackground = true }.Start();

        }
        catch (Exception error)
        {
            Debug.Log("Failed to clientSocket error.=" + error);
            Closed();
			Debug.Log("connect Time Out" );
			onResultDelegate(null, 0);
        }
    }

    /// <summary>
    /// Runs when the connect finishes, whether it succeeded or not. SendMessage closes the socket
    /// without sending if it is not connected.
    /// </summary>
    private void connectCallback(IAsyncResult asyncConnect)
    {
        try {
			

            Debug.Log("connectCallback called");
            SendMessage(bytesToSend);

        }  catch (Exception error) {
            Debug.Log("Failed to clientSocket error.===" + error);
            clientSocket.Close();
        }
    }

    private void ReceiveSocket()
    {
		Debug.Log("ReceiveSocket before enter receive socket---" );
		
		//通过clientSocket连接到指定地址
		resultt = clientSocket.BeginConnect(ipEndpoint, new AsyncCallback(connectCallback), clientSocket);
		// Blocks the background thread for up to 10000 ms waiting on the connect. On timeout or
		// refusal Connected stays false, and the branch below reports (null, 0).
		success = resultt.AsyncWaitHandle.WaitOne(10000, true);
		Debug.Log("ReceiveSocket enter receive socket---" + success );
        if (!clientSocket.Connected)
        {
            Debug.Log("connect failed");
            clientSocket.Close();
            onResultDelegate(null, 0);

            return;
        }
        try
        {
            StateObject so = new StateObject();
            so.workSocket = clientSocket;

			IAsyncResult receieveResult = clientSocket.BeginReceive(so.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), so);
			// This wait covers only the first chunk; later chunks are awaited inside
			// ReceiveCallback. The local success here is separate from the field.
			bool success = receieveResult.AsyncWaitHandle.WaitOne(10000, true);
            if (!success)
            {
				Debug.Log("<color=teal>Receve time out</color> " );
                Closed();
                ReportResult(null, 0);
            }
		}
		catch (Exception e)
        {
            Debug.Log("Failed to clientSocket error." + e);
            Closed();
            onResultDelegate(null, 0);
        } 
    }

    private void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            StateObject so = (StateObject)ar.AsyncState;
            Socket s = so.workSocket;
            int read = s.EndReceive(ar);

            // A zero-byte read means the server closed its sending side, which ends the message.
            // For example, chunks of 256, 256 and 88 bytes followed by 0 deliver a length of 600.
            if (read > 0)
            {
                so.totalBytesRead += read;
				so.receivedStream.Write(so.buffer, 0, read);
				IAsyncResult receieveResult = s.BeginReceive(so.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), so);
				bool success = receieveResult.AsyncWaitHandle.WaitOne(10000, true);
				if (!success)
				{
					Closed();
					ReportResult(null, 0);
					Debug.Log("<color=teal>Receve time out</color> " );
				}
            }
            else
            {
                Debug.Log("receive completed!");
                onResultDelegate(so.receivedStream.GetBuffer(), so.totalBytesRead);
            }
        }
        catch (Exception e)
        {
			Closed();
            ReportResult(null, 0);
            Console.WriteLine(e.ToString());
        }
    }

    private void ReportResult(byte[] data, int length)
    {
        // Exchange returns the previous flag, so only the first caller sees 0 and reaches the
        // delegate.
        if (Interlocked.Exchange(ref resultReported, 1) == 0)
        {
            onResultDelegate(data, length);
        }
    }

    public void SendMessage(byte[] bytes)
    {
        Debug.Log("start send message " + bytes.Length);
        if (!clientSocket.Connected)
        {
            Debug.Log("send failed");
            clientSocket.Close();
            return;
        }

        try
        {

            //在指定端点开始传送
            clientSocket.BeginSend(bytes, 0, bytes.Length, 0, new AsyncCallback(sendCallback), clientSocket);
        }
        catch (Exception e)
        {
            Debug.Log("send message error: " + e);
        }
    }
    private void sendCallback(IAsyncResult asyncSend)
    {
        Debug.Log("send complete");
    }
    public void Closed()
    {
        if (null != clientSocket && clientSocket.Connected)
        {
            clientSocket.Shutdown(SocketShutdown.Both);
            clientSocket.Close();

        }
        // The reference is cleared even when the socket was not connected, so nothing that reads
        // clientSocket may run after Closed.
        clientSocket = null;
    }
}
