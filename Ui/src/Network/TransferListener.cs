using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Common.Helpers.Methods;
using Ui.Persistence;

namespace Ui.Network
{
    internal partial class TransferListener
    {
        private static readonly Lazy<TransferListener> LazyInstance;
        private readonly object _address;

        private readonly IEnumerable<int> _ports;

        private object _listener;

        internal static TransferListener Instance
        {
            get { return LazyInstance.Value; }
        }

        private TransferListener()
        {
            InitializeRuntime();
            _address = ParseAddress(GetString(67646));
            _ports = Enumerable.Range(5050, 5);
            fai(this);
        }

        internal void Run()
        {
            Stop();
            HelperMethods.StartNewTask(ListenOnDefaultPort, null);
        }

        internal void Stop()
        {
            var vl = _listener;
            if (vl == null)
                return;
            StopListener(vl);
        }

        private void Listen(int a)
        {
            try
            {
                _listener = new TcpListener((IPAddress)_address, a);
                StartListener(_listener);
                byte[] bytes = new byte[65536];
                while (true)
                {
                    Write(GetString(172162));
                    TcpClient client = (TcpClient)AcceptClient(_listener);
                    WriteLine(GetString(172222));
                    NetworkStream stream = (NetworkStream)GetStream(client);
                    List<byte> tempList = new List<byte>();
                    int i;
                    while ((i = ReadStream(stream, bytes, 0, bytes.Length)) != 0)
                        tempList.AddRange(HelperMethods.SubArray(bytes, 0, i));

                    FileOperations.Instance.LoadFileFromStream(new MemoryStream((byte[])ToByteArray(tempList)));
                    WriteLine(GetString(172246));
                    CloseClient(client);
                }
            }
            catch (SocketException ex) when (GetErrorCode(ex) == 10004)
            {
                WriteLine(GetString(172288));
                return;
            }
            catch (SocketException ex) when (GetErrorCode(ex) == 10048)
            {
                WriteLine(Format(GetString(172362), a));
                if (a < System.Linq.Enumerable.Max(_ports))
                {
                    ReleaseListener(_listener);
                    _listener = null;
                    Listen(a = a + 1);
                }

                return;
            }
            catch (SocketException ex)
            {
                WriteLineFormat(GetString(172418), ex);
                return;
            }
            finally
            {
                var vl = _listener;
                if (vl == null) { }
                else
                    StopListener(vl);
            }
        }

        static TransferListener()
        {
            InitializeRuntime();
            LazyInstance = new Lazy<TransferListener>(() => new TransferListener());
        }

        private void ListenOnDefaultPort()
        {
            Listen(5050);
        }

        internal static void InitializeRuntime() =>
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA
                .AGMEKOCNMAIFOKGEFIDDPJLEIDAMEPIBNCIC();

        internal static object GetString(int id) => MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE
            .DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(id);

        internal static object ParseAddress(object ab) => IPAddress.Parse((string)ab);

        internal static void StopListener(object ab)
        {
            ((TcpListener)ab).Stop();
        }

        internal static void StartListener(object ab)
        {
            ((TcpListener)ab).Start();
        }

        internal static void Write(object ab)
        {
            Console.Write((string)ab);
        }

        internal static object AcceptClient(object ab) => ((TcpListener)ab).AcceptTcpClient();

        internal static void WriteLine(object ab)
        {
            Console.WriteLine((string)ab);
        }

        internal static object GetStream(object ab) => ((TcpClient)ab).GetStream();

        internal static int ReadStream(object ab, object bc, int de, int fg) =>
            ((Stream)ab).Read((byte[])bc, de, fg);

        internal static object ToByteArray(object ab) => ((List<byte>)ab).ToArray();

        internal static void CloseClient(object ab)
        {
            ((TcpClient)ab).Close();
        }

        internal static int GetErrorCode(object ab) => ((System.ComponentModel.Win32Exception)ab)
            .NativeErrorCode;

        internal static object Format(object ab, object bc) =>
            string.Format((string)ab, bc);

        internal static void ReleaseListener(object ab)
        {
            ((TcpListener)ab).Stop();
        }

        internal static void WriteLineFormat(object ab, object bc)
        {
            Console.WriteLine((string)ab, bc);
        }
    }
}
