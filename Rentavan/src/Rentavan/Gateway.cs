/*
 * Relays COM traffic between up to three loopback TCP connections and a remote SYTEDEX host over
 * UDP. Start stores the profile and runs DoWork on a new thread. DoWork resolves the host, opens a
 * TCP listener per enabled COM port, binds the UDP socket and polls every 100 ms until Stop is
 * set. Bytes read from TCP get a UDP_MSG_TYPES prefix and go out as one datagram; received
 * datagrams are routed by their first byte to a TCP client or to CwKeyListener. All state is
 * static and is shared between the worker thread and thread-pool callbacks.
 */
namespace Rentavan
{

    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    internal class Gateway
    {
        /// <summary>
        /// Captured by Start and read by DoWork and _checkState; it is null until Start runs.
        /// </summary>
        private static Profile _profile = null;

        // UDP client
        private static volatile UdpClient _sytedexListener = null;

        // TCP clients
        private static volatile TcpClient _comClient1 = null;
        /// <summary>
        /// _comClient2 carries COM1 and _comClient3 carries COM2, just as _comClient1 carries COM0.
        /// Each field holds the latest accepted TCP connection for its port and is also the lock
        /// object for writes to that connection.
        /// </summary>
        private static volatile TcpClient _comClient2 = null;
        private static volatile TcpClient _comClient3 = null;
        /// <summary>
        /// Set in Start only when debugging is enabled for at least one COM port. It gates every
        /// trace call in this class.
        /// </summary>
        private static bool _debug = false;

        /// <summary>
        /// Runs DoWork. Each call to Start replaces it with a new thread.
        /// </summary>
        private Thread _thread;

        /// <summary>
        /// Every use of these two listeners is null-checked, so an unset listener only means the
        /// notification is skipped. A CW datagram with no listener is logged instead.
        /// </summary>
        public static ICwKeyListener CwKeyListener { get; set; }
        public static IGateWayListener GatewayListener { get; set; }
        /// <summary>
        /// Polled by the DoWork loop every 100 ms. It also selects the quiet SocketException path
        /// in sytedexCallback when the UDP socket is closed on shutdown.
        /// </summary>
        public static bool Stop { get; set; }

        /// <summary>
        /// The first byte of every datagram exchanged with SYTEDEX. Members count up from 0
        /// implicitly. A byte that matches no member falls through the receive switch and is
        /// dropped, and reception still continues.
        /// </summary>
        private enum UDP_MSG_TYPES
        {
            UDP_MSG_RADIO = 0,
            UDP_MSG_IN_OUTPUT,
            UDP_MSG_CONNECTION,
            UDP_MSG_COM1,
            UDP_MSG_COM1_CTS_RTS,
            UDP_MSG_KEYER,
            UDP_MSG_COM2,
            UDP_MSG_ICOM_MIC,
            UDP_MSG_CW,
        }

        /// <summary>
        /// Pairs a loopback TCP listener with the COM it serves. It is passed as the accept state
        /// so comAcceptCallback knows which client field to fill.
        /// </summary>
        private class ComListener
        {
            public ComListener()
            {
                TCP = null;
            }

            public TcpListener TCP { get; set; }

            public ComPort.Com COM { get; set; }
        }

        /// <summary>
        /// Per-connection read state. Byte 0 of ReadBuffer is reserved for the message type and
        /// reads fill indices 1 onward, so a 0x400 buffer carries at most 1023 payload bytes per
        /// datagram.
        /// </summary>
        private class ReadStateObject
        {
            public ReadStateObject(ComPort.Com com, NetworkStream stream, int bufferSize)
            {
                COM = com;
                Stream = stream;
                ReadBuffer = new byte[bufferSize];
            }

            public ComPort.Com COM { get; set; }

            public NetworkStream Stream { get; set; }

            public byte[] ReadBuffer;
        }

        /// <summary>
        /// Inside Gateway this nested type takes precedence over the namespace-level UdpState. It
        /// carries the socket and the sender endpoint through each BeginReceive.
        /// </summary>
        private class UdpState
        {
            public UdpClient u;
            public IPEndPoint e;
        }

        /// <summary>
        /// Filled by SendCwMessage from any thread and drained by the DoWork loop.
        /// </summary>
        private static Queue<byte[]> _cwQueue = new Queue<byte[]>();
        private static object _queueLock = new object();
        /// <summary>
        /// Serializes UDP sends between the COM read callbacks and the CW drain in DoWork. DoWork
        /// takes _queueLock before this lock and the read callbacks take the _sytedexListener lock
        /// before it; neither path takes them in the other order.
        /// </summary>
        private static object _sendLock = new object();

        /// <summary>
        /// Only queues the message. It is later sent unchanged, so the caller must include any type
        /// byte.
        /// </summary>
        public static void SendCwMessage(byte[] message)
        {
            lock (_queueLock)
                _cwQueue.Enqueue(message);
        }

        // Component status
        static bool[] _connected = null;
        /// <summary>
        /// Both arrays are indexed by (int)ComPort.Com, so the three port values must map to 0..2.
        /// Start reallocates them.
        /// </summary>
        static FabulaTech.SPR.FTSPRConnectionState[] sprstates = null;

        // TCP servers COM0, COM1, COM2
        static ComListener[] _comServers = null;

        // UDP SYTEDEX socket - Rig Remote port
        private static void sytedexCallback(IAsyncResult ar)
        {
            // State of the receive that just completed. Its endpoint is passed by ref, so
            // EndReceive overwrites it with the sender's address.
            UdpClient u = ((UdpState)(ar.AsyncState)).u;
            IPEndPoint e = ((UdpState)(ar.AsyncState)).e;

            try
            {
                byte[] data = u.EndReceive(ar, ref e);

                // analyze message type
                switch ((UDP_MSG_TYPES)data[0])
                {
                    // Each forwarding case writes everything after the type byte to the matching
                    // TCP client. It holds that client's lock so the write cannot interleave with
                    // another one. Nothing is sent if no client has connected yet.
                    case UDP_MSG_TYPES.UDP_MSG_RADIO:
                        {
                            if (_comClient1 != null)
                            {
                                lock (_comClient1)
                                {
                                    NetworkStream ns = _comClient1.GetStream();

                                    ns.Write(data, 1, data.Length - 1);

                                    if (_debug)
                                        MbLogger.SendBuffer("[SYTEDEX] SYTEDEX-RADIO -> COM0: ", data, (uint)(data.Length - 1));
                                }
                            }
                        }
                        break;

                    case UDP_MSG_TYPES.UDP_MSG_IN_OUTPUT:
                        {
                            if (_debug)
                                MbLogger.SendBuffer("[SYTEDEX] SYTEDEX-IN_OUPUT ignored", data, (uint)(data.Length - 1));
                        }
                        break;


                    case UDP_MSG_TYPES.UDP_MSG_CONNECTION:
                        {
                            if (_debug)
                                MbLogger.SendBuffer("[SYTEDEX] SYTEDEX-CONNECTION ignored", data, (uint)(data.Length - 1));
                        }
                        break;

                    case UDP_MSG_TYPES.UDP_MSG_COM1:
                        {
                            if (_comClient2 != null)
                            {
                                lock (_comClient2)
                                {
                                    NetworkStream ns = _comClient2.GetStream();

                                    ns.Write(data, 1, data.Length - 1);

                                    if (_debug)
                                        MbLogger.SendBuffer("[SYTEDEX] SYTEDEX-COM1 -> COM1: ", data, (uint)(data.Length - 1));
                                }
                            }
                        }
                        break;

                    // Handled the same way as UDP_MSG_COM1: the payload goes to the same COM1
                    // client as raw bytes.
                    case UDP_MSG_TYPES.UDP_MSG_COM1_CTS_RTS:
                        {
                            if (_comClient2 != null)
                            {
                                lock (_comClient2)
                                {
                                    NetworkStream ns = _comClient2.GetStream();

                                    ns.Write(data, 1, data.Length - 1);

                                    if (_debug)
                                        MbLogger.SendBuffer("[SYTEDEX] SYTEDEX-COM1_CTS_RTS -> COM1: ", data, (uint)(data.Length - 1));
                                }
                            }
                        }
                        break;

                    case UDP_MSG_TYPES.UDP_MSG_KEYER:
                        {
                            if (_debug)
                                MbLogger.Send("[SYTEDEX] SYTEDEX-MSG_KEYER ignored");
                        }
                        break;

                    case UDP_MSG_TYPES.UDP_MSG_COM2:
                        {
                            if (_comClient3 != null)
                            {
                                lock (_comClient3)
                                {
                                    NetworkStream ns = _comClient3.GetStream();

                                    ns.Write(data, 1, data.Length - 1);

                                    if (_debug)
                                        MbLogger.SendBuffer("[SYTEDEX] SYTEDEX-COM2 -> COM2: ", data, (uint)(data.Length - 1));
                                }
                            }
                        }
                        break;

                    case UDP_MSG_TYPES.UDP_MSG_ICOM_MIC:
                        {
                            if (_debug)
                                MbLogger.SendBuffer("[SYTEDEX] SYTEDEX-ICOM_MIC ignored", data, (uint)(data.Length - 1));
                        }
                        break;

                    case UDP_MSG_TYPES.UDP_MSG_CW:
                        {
                            if (_debug)
                                MbLogger.SendBuffer("[SYTEDEX] SYTEDEX-CW Dispatch to CwKey", data, (uint)(data.Length - 1));

                            // Unlike the COM cases, the whole datagram, type byte included, is
                            // handed to the listener.
                            if (CwKeyListener == null)
                                MbLogger.Send("[SYTEDEX] !!! No CwKey listener !!!");
                            else
                                CwKeyListener.OnCwKeyMessage(data);
                        }
                        break;

                }

                // chain on receive
                UdpState us = new UdpState();

                us.e = e;
                us.u = u;

                // Re-arming the receive is what keeps reception going. Any path that skips it,
                // such as the ObjectDisposedException handler, ends UDP reception for good.
                u.BeginReceive(new AsyncCallback(sytedexCallback), us);
            }
            catch (ObjectDisposedException exc)
            {
                MbLogger.Send("[SYTEDEX] comReadCallback: " + exc.Message);
            }
            catch (SocketException exc) when (Stop)
            {
                // Under Mono, closing the listener on stop may end the pending receive this way.
                MbLogger.Send("[SYTEDEX] comReadCallback: " + exc.Message);
            }
            catch (Exception exc) when (exc is InvalidOperationException || exc is System.IO.IOException || exc is SocketException)
            {
                // A failed write to a TCP client, or a socket error while running, is logged and
                // the receive is re-armed with the original state. One dead COM client therefore
                // does not stop UDP traffic to the others.
                MbLogger.Send("[SYTEDEX] ### ERROR ### comReadCallback: " + exc.Message, true);

                // chain on receive
                u.BeginReceive(new AsyncCallback(sytedexCallback), ar.AsyncState);
            }
        }

        // accept COM TCP connections
        private static void comAcceptCallback(IAsyncResult ar)
        {
            try
            {
                // This is the ComListener prepared by DoWork or by _checkState.
                ComListener comListener = (ComListener)ar.AsyncState;

                if (comListener != null && comListener.TCP != null && comListener.TCP.LocalEndpoint != null)
                {
                    NetworkStream ns = null;

                    switch (comListener.COM)
                    {
                        // Each accepted client replaces the stored one for that COM. No new accept
                        // is started here, so each listener takes only one connection; later
                        // connections are taken only after _checkState creates a new listener.
                        case ComPort.Com.COM0:
                            {
                                _comClient1 = comListener.TCP.EndAcceptTcpClient(ar);
                                ns = _comClient1.GetStream();

                                if (_debug)
                                    MbLogger.Send("comAcceptCallback: New COM0 accepted");
                            }
                            break;

                        case ComPort.Com.COM1:
                            {
                                _comClient2 = comListener.TCP.EndAcceptTcpClient(ar);
                                ns = _comClient2.GetStream();

                                if (_debug)
                                    MbLogger.Send("comAcceptCallback: New COM1 accepted");
                            }
                            break;

                        case ComPort.Com.COM2:
                            {
                                _comClient3 = comListener.TCP.EndAcceptTcpClient(ar);
                                ns = _comClient3.GetStream();

                                if (_debug)
                                    MbLogger.Send("comAcceptCallback: New COM2 accepted");
                            }
                            break;
                    }

                    // start reading on the COM's port
                    ReadStateObject rso = new ReadStateObject(comListener.COM, ns, 0x400);

                    // Reads start at index 1 so comReadCallback can stamp the type byte into slot
                    // 0 without copying the data.
                    ns.BeginRead(rso.ReadBuffer, 1, rso.ReadBuffer.Length - 1, new AsyncCallback(comReadCallback), rso);
                }
            }

            catch (ObjectDisposedException exc)
            {
                MbLogger.Send("[SYTEDEX] comReadCallback: " + exc.Message);
            }
            catch (InvalidOperationException exc)
            {
                MbLogger.Send("[SYTEDEX] ### ERROR ### comAcceptCallback: " + exc.Message, true);
            }
        }

        // COM data 
        private static void comReadCallback(IAsyncResult ar)
        {
            ReadStateObject rso = (ReadStateObject)ar.AsyncState;
            NetworkStream ns = rso.Stream;
            int length = 0;

            try
            {
                // A return of 0 means the peer closed the connection. No new BeginRead is then
                // issued, so the read chain ends.
                length = ns.EndRead(ar);

                if (_sytedexListener != null && length > 0)
                {
                    // Serializes sends from the three COM read chains. _sendLock also keeps them
                    // apart from the CW send in DoWork.
                    lock (_sytedexListener)
                    {
                        switch (rso.COM)
                        {
                            case ComPort.Com.COM0:
                                {
                                    // For example, 10 bytes read from COM0 become an 11-byte
                                    // datagram starting with type 0, UDP_MSG_RADIO.
                                    rso.ReadBuffer[0] = (byte)UDP_MSG_TYPES.UDP_MSG_RADIO;

                                    if (_debug)
                                        MbLogger.SendBuffer("[SYTEDEX] COM0 -> SYTEDEX: ", rso.ReadBuffer, (uint)(length + 1));

                                    if (GatewayListener != null)
                                        GatewayListener.OnComportTraffic(ComPort.Com.COM0);
                                }
                                break;

                            case ComPort.Com.COM1:
                                {
                                    rso.ReadBuffer[0] = (byte)UDP_MSG_TYPES.UDP_MSG_COM1;

                                    if (_debug)
                                        MbLogger.SendBuffer("[SYTEDEX] COM1 -> SYTEDEX: ", rso.ReadBuffer, (uint)(length + 1));

                                    if (GatewayListener != null)
                                        GatewayListener.OnComportTraffic(ComPort.Com.COM1);
                                }
                                break;

                            case ComPort.Com.COM2:
                                {
                                    rso.ReadBuffer[0] = (byte)UDP_MSG_TYPES.UDP_MSG_COM2;

                                    if (_debug)
                                        MbLogger.SendBuffer("[SYTEDEX] COM2 -> SYTEDEX: ", rso.ReadBuffer, (uint)(length + 1));

                                    if (GatewayListener != null)
                                        GatewayListener.OnComportTraffic(ComPort.Com.COM2);
                                }
                                break;
                        }

                        lock (_sendLock)
                            _sytedexListener.Send(rso.ReadBuffer, length + 1);
                    }
                }

                // Data read before the UDP socket exists is dropped. Reading still continues as
                // long as bytes arrive.
                if (length > 0)
                    ns.BeginRead(rso.ReadBuffer, 1, rso.ReadBuffer.Length - 1, new AsyncCallback(comReadCallback), rso);
            }
            catch (ObjectDisposedException exc)
            {
                MbLogger.Send("[SYTEDEX] comReadCallback: " + exc.Message);
            }
            catch (Exception exc)
            {
                // Any other failure, including a UDP send error, ends this read chain and reports
                // the port as errored.
                MbLogger.Send("[SYTEDEX] ### ERROR ### comReadCallback: " + exc.Message, true);

                switch (rso.COM)
                {
                    case ComPort.Com.COM0:
                        if (GatewayListener != null)
                            GatewayListener.OnComportError(ComPort.Com.COM0);
                        break;

                    case ComPort.Com.COM1:
                        if (GatewayListener != null)
                            GatewayListener.OnComportError(ComPort.Com.COM1);
                        break;

                    case ComPort.Com.COM2:
                        if (GatewayListener != null)
                            GatewayListener.OnComportError(ComPort.Com.COM2);
                        break;
                }
            }
        }


        /// <summary>
        /// Runs on the thread created by Start. It sets up the sockets, polls until Stop is set,
        /// then tears everything down. The callbacks it starts run on thread-pool threads.
        /// </summary>
        private static void DoWork()
        {
            int i;
            IPAddress[] ipAddresses = new IPAddress[1];

            _comServers = new ComListener[3];

            for (i = 0; i < 3; i++)
                _comServers[i] = new ComListener();

            // if SYTEDEX host is not an IP address we resolve it to an IP address
            try
            {
                // The LumiSoft resolver is tried first. On any exception the system resolver is
                // tried and only its first address is kept.
                ipAddresses = LumiSoft.Net.Dns.Client.Dns_Client.Resolve(_profile.SipContact);
            }
            catch (Exception e)
            {
                InfoBox.Show(
                    InfoBox.MessageType.Error,
                    $"{e.Message}: Dns.GetHostEntry({_profile.SipContact}) failed. Trying alterative method...");

                try
                {
                    var hostEntry = Dns.GetHostEntry(_profile.SipContact);

                    for (var j = 0; j < hostEntry.AddressList.Length; j++)
                    {
                        if (!hostEntry.AddressList[j].Equals(null))
                        {
                            // Copies the address by its bytes into slot 0 of the one-element array
                            // created above. The first non-null entry ends the scan.
                            ipAddresses.SetValue(new IPAddress(hostEntry.AddressList[j].GetAddressBytes()), 0);
                            break;
                        }
                    }
                }
                catch (SocketException)
                {
                    // Only a SocketException leads to the empty array and the early return below.
                    // Any other exception from GetHostEntry propagates out of DoWork.
                    ipAddresses = new IPAddress[0];
                }
            }

            // Returns before any socket is opened, so the polling loop never runs and the UDP
            // client stays null.
            if (ipAddresses.Length==0)
            {
                InfoBox.Show(InfoBox.MessageType.Error, "Failed to contact " + _profile.SipContact + ":" + _profile.RtpCommandPort );
                return;
            }

            // IP address of SYTEDEX
            // UDP IP and port of SYTEDEX
            IPEndPoint sytedexEndPoint = new IPEndPoint(ipAddresses[0], _profile.RtpCommandPort);

            // the 3 TCP 127.0.0.1 ports for COM0, COM1, COM2 are opened, only 
            // if we use that COMn in the software mode

            if (_profile.ComMode0 != ComPort.ComMode.SPR_COM_MODE_NONE)
            {
                // The loopback ports are fixed at 11182, 11183 and 11184 for COM0 to COM2.
                // _checkState uses the same numbers when it recreates a listener, so the two
                // places must change together.
                _comServers[0].TCP = new System.Net.Sockets.TcpListener(IPAddress.Parse("127.0.0.1"), 11182);
                _comServers[0].COM = ComPort.Com.COM0;

                _comServers[0].TCP.Start();
                _comServers[0].TCP.BeginAcceptTcpClient(new AsyncCallback(comAcceptCallback), _comServers[0]);

                if (_debug)
                    MbLogger.Send("[SYTEDEX] COM0: TCP listening on port " + System.Convert.ToString(11182));
            }

            if (_profile.ComMode1 != ComPort.ComMode.SPR_COM_MODE_NONE)
            {
                _comServers[1].TCP = new System.Net.Sockets.TcpListener(IPAddress.Parse("127.0.0.1"), 11183);
                _comServers[1].COM = ComPort.Com.COM1;

                _comServers[1].TCP.Start();
                _comServers[1].TCP.BeginAcceptTcpClient(new AsyncCallback(comAcceptCallback), _comServers[1]);

                if (_debug)
                    MbLogger.Send("[SYTEDEX] COM1: TCP listening on port " + System.Convert.ToString(11183));
            }

            if (_profile.ComMode2 != ComPort.ComMode.SPR_COM_MODE_NONE)
            {
                _comServers[2].TCP = new System.Net.Sockets.TcpListener(IPAddress.Parse("127.0.0.1"), 11184);
                _comServers[2].COM = ComPort.Com.COM2;

                _comServers[2].TCP.Start();
                _comServers[2].TCP.BeginAcceptTcpClient(new AsyncCallback(comAcceptCallback), _comServers[2]);

                if (_debug)
                    MbLogger.Send("[SYTEDEX] COM2: TCP listening on port " + System.Convert.ToString(11184));
            }

            // listening socket from SYTEDEX
            _sytedexListener = new UdpClient(_profile.RtpCommandPort);
            // Binding to RtpCommandPort and then connecting lets Send reach the remote endpoint
            // without naming it. A connected UDP socket also accepts datagrams only from that
            // peer.
            _sytedexListener.Connect(sytedexEndPoint);

            UdpState us = new UdpState();
            // Placeholder sender; EndReceive replaces it with the real source address.
            us.e = new IPEndPoint(IPAddress.Any, _profile.RtpCommandPort);
            us.u = _sytedexListener;

            _sytedexListener.BeginReceive(new AsyncCallback(sytedexCallback), us);

            if (_debug)
            {
                MbLogger.Send("[SYTEDEX] COM: UDP Listening on port " + System.Convert.ToString(_profile.RtpCommandPort));
                MbLogger.Send("[SYTEDEX] Gateway thread started");
            }

            while (Stop != true)
            {
                // any CwKey message ?
                lock (_queueLock)
                {
                    // Sends one message per pass, so a backlog of 5 messages takes about half a
                    // second to clear with the 100 ms sleep. Null entries are dequeued and
                    // discarded.
                    if (_cwQueue.Count > 0)
                    {
                        byte[] bytes = _cwQueue.Dequeue();

                        if (bytes != null)
                        {
                            lock (_sendLock)
                                _sytedexListener.Send(bytes, bytes.Length);
                        }
                    }
                }

                // Only ports with an enabled mode are polled, matching the listeners opened above.
                if (_profile.ComMode0 != ComPort.ComMode.SPR_COM_MODE_NONE)
                    _checkState(ComPort.Com.COM0, _profile.ComPort0);

                if (_profile.ComMode1 != ComPort.ComMode.SPR_COM_MODE_NONE)
                    _checkState(ComPort.Com.COM1, _profile.ComPort1);

                if (_profile.ComMode2 != ComPort.ComMode.SPR_COM_MODE_NONE)
                    _checkState(ComPort.Com.COM2, _profile.ComPort2);

                Thread.Sleep(100);
            }

            if (_debug)
                MbLogger.Send("[SYTEDEX] Gateway thread stopped");


            // close listeners & tcp connections on stop
            for (i = 0; i < 3; i++)
            {
                // Listeners are stopped before the clients are closed. Pending accepts and reads
                // then end in their callbacks' exception handlers.
                if (_comServers[i].TCP != null)
                    _comServers[i].TCP.Stop();

                _comServers[i] = null;
            }

            foreach (TcpClient comClient in new[] { _comClient1, _comClient2, _comClient3 })
                if (comClient != null)
                    comClient.Close();

            _comClient1 = _comClient2 = _comClient3 = null;
            _comServers = null;

            // notify clients
            if (GatewayListener != null)
            {
                // Closed is reported for all three ports, whether their mode is enabled or not.
                GatewayListener.OnComportClosed(ComPort.Com.COM0);
                GatewayListener.OnComportClosed(ComPort.Com.COM1);
                GatewayListener.OnComportClosed(ComPort.Com.COM2);
            }

            // Closed last, after Stop is already true, so a pending receive that ends with a
            // SocketException takes the quiet logging path.
            _sytedexListener.Close();
        }

        /// <summary>
        /// DoWork reads _profile immediately, so the profile is stored before the thread starts.
        /// Each call creates new state arrays and a new thread.
        /// </summary>
        public void Start(Profile profile)
        {
            _debug = profile.DebugEnable && (profile.DebugCOM0 || profile.DebugCOM1 || profile.DebugCOM2);
            _connected = new bool[3];
            // The new arrays hold false and the enum's default value. The first poll that reports
            // any other state is therefore handled as a change.
            sprstates = new FabulaTech.SPR.FTSPRConnectionState[3];

            // start SPR watch dogs
            Stop = false;
            _profile = profile;

            ComPool.Update(profile, ComPort.Com.COM0);
            ComPool.Update(profile, ComPort.Com.COM1);
            ComPool.Update(profile, ComPort.Com.COM2);

            // Stop was cleared above, so the new thread enters its polling loop.
            _thread = new Thread(new ThreadStart(DoWork));
            _thread.Start();
        }

        // monitor an active COM port connection as it may break
        // in this case we need to restart the TCP server
        public static void _checkState(ComPort.Com port, string realport)
        {
            // Converts the configured port name to a number and asks ComPort for its SPR
            // connection state. Everything below acts only when that state differs from the last
            // one seen for this port. In this class it is called only from the DoWork loop, while
            // _comServers is still populated.
            uint comport = ComPort.ComStringToValue(realport);

            FabulaTech.SPR.FTSPRConnectionState state = ComPort.GetState(comport);
            int portIdx = (int)port;
            int tcpPort = 0;

            // These must match the port numbers in DoWork. A port outside COM0 to COM2 leaves
            // tcpPort at 0.
            switch (port)
            {
                case ComPort.Com.COM0:
                    tcpPort = 11182;
                    break;

                case ComPort.Com.COM1:
                    tcpPort = 11183;
                    break;

                case ComPort.Com.COM2:
                    tcpPort = 11184;
                    break;
            }

            // if state has changed
            if (state != sprstates[portIdx])
            {
                sprstates[portIdx] = state;
                switch (state)
                {
                    case FabulaTech.SPR.FTSPRConnectionState.ftspr_broken:

                        if (_debug)
                            MbLogger.Send("[SYTEDEX] COM" + portIdx + " BROKEN");

                        if (GatewayListener != null)
                            GatewayListener.OnComportError(port);

                        // The listener is replaced only if the port had reached connected.
                        // Stopping the old listener first frees the port number so the new one can
                        // bind it, and the new accept lets a COM client connect again. For
                        // example, COM1 going connected and then broken opens a fresh listener on
                        // 11183.
                        if (_connected[portIdx] == true)
                        {
                            if (_comServers[portIdx].TCP != null)
                                _comServers[portIdx].TCP.Stop();

                            _comServers[portIdx].TCP = new System.Net.Sockets.TcpListener(IPAddress.Parse("127.0.0.1"), tcpPort);
                            _comServers[portIdx].COM = port;
                            _comServers[portIdx].TCP.Start();
                            _comServers[portIdx].TCP.BeginAcceptTcpClient(new AsyncCallback(comAcceptCallback), _comServers[portIdx]);

                            if (_debug)
                                MbLogger.Send("[SYTEDEX] COM" + (int)port + " TCP listening");
                        }

                        _connected[portIdx] = false;
                        break;

                    case FabulaTech.SPR.FTSPRConnectionState.ftspr_connected:

                        if (_debug)
                            MbLogger.Send("[SYTEDEX] COM" + portIdx + " CONNECTED");

                        // This is the only transition that sets the flag, which a later transition
                        // needs before it will restart the listener.
                        _connected[portIdx] = true;
                        break;

                    case FabulaTech.SPR.FTSPRConnectionState.ftspr_reconnecting:

                        // The same restart as in the broken case, but reported as closed rather
                        // than errored. A port that never connected keeps its current listener.
                        if (_connected[portIdx] == true)
                        {
                            if (_debug)
                                MbLogger.Send("[SYTEDEX] COM" + portIdx + " RECONNECTING");

                            if (GatewayListener != null)
                                GatewayListener.OnComportClosed(port);

                            if (_comServers[portIdx].TCP != null)
                                _comServers[portIdx].TCP.Stop();

                            _comServers[portIdx].TCP = new System.Net.Sockets.TcpListener(IPAddress.Parse("127.0.0.1"), tcpPort);
                            _comServers[portIdx].COM = port;
                            _comServers[portIdx].TCP.Start();
                            _comServers[portIdx].TCP.BeginAcceptTcpClient(new AsyncCallback(comAcceptCallback), _comServers[portIdx]);

                            if (_debug)
                                MbLogger.Send("[SYTEDEX] COM" + (int)port + " TCP listening");
                        }

                        _connected[portIdx] = false;

                        if (_debug)
                            MbLogger.Send("[SYTEDEX] COM" + portIdx + " CONNECTING");

                        break;


                    case FabulaTech.SPR.FTSPRConnectionState.ftspr_disconnected:

                        if (_debug)
                            MbLogger.Send("[SYTEDEX] COM" + portIdx + " DICONNECTED");

                        if (_connected[portIdx] == true)
                        {
                            if (_debug)
                                MbLogger.Send("[SYTEDEX] COM" + portIdx + " RECONNECTING");

                            if (GatewayListener != null)
                                GatewayListener.OnComportClosed(port);

                            if (_comServers[portIdx].TCP != null)
                                _comServers[portIdx].TCP.Stop();

                            _comServers[portIdx].TCP = new System.Net.Sockets.TcpListener(IPAddress.Parse("127.0.0.1"), tcpPort);
                            _comServers[portIdx].COM = port;
                            _comServers[portIdx].TCP.Start();
                            _comServers[portIdx].TCP.BeginAcceptTcpClient(new AsyncCallback(comAcceptCallback), _comServers[portIdx]);

                            if (_debug)
                                MbLogger.Send("[SYTEDEX] COM" + (int)port + " TCP listening");
                        }

                        _connected[portIdx] = false;

                        // Closed is reported on every transition to disconnected, whatever the
                        // previous state, after the conditional restart above.
                        if (GatewayListener != null)
                            GatewayListener.OnComportClosed(port);

                        break;
                }
            }
        }
    }
}
