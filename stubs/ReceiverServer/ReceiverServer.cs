// Stand-in for the receiver software's UDP control server. That software runs the receiver
// hardware and is not on this machine, so this console program plays its server on
// 127.0.0.1:43072. It keeps a mode, a frequency and an offset in Hz, answers every datagram with one
// reply computed from them, and prints each command it receives. Lines typed on standard input
// retune it as the receiver's own controls would: ">fhz N", ">modestr M" and ">offset N".
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Receiver
{
    public class ReceiverServer
    {
        public const int Port = 43072;
        public string Mode = "USB";
        public long Frequency = 7074000;
        public long Offset = 0;
        private readonly object gate = new object();

        static void Main()
        {
            var server = new ReceiverServer();
            var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, Port));
            new Thread(() => server.Serve(udp)) { IsBackground = true }.Start();
            Console.WriteLine("Receiver server stand-in on 127.0.0.1:" + Port + ". Type >fhz N, >modestr M or >offset N.");
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.WriteLine(server.Operate(line.Trim()));
        }

        /// <summary>
        /// Answers each datagram with one reply to its sender, until the socket is closed.
        /// </summary>
        public void Serve(UdpClient udp)
        {
            var sender = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                while (true)
                {
                    string command = Encoding.ASCII.GetString(udp.Receive(ref sender)).Trim();
                    Console.WriteLine("received: " + command);
                    byte[] reply = Encoding.ASCII.GetBytes(Handle(command));
                    udp.Send(reply, reply.Length, sender);
                }
            }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
        }

        public string Handle(string command)
        {
            long value;
            lock (gate)
            {
                if (command == "?version")
                    return "version 1.0 (stand-in)";
                if (command == "?status")
                    return "status=" + Mode + "," + Frequency + "," + Offset + ";";
                if (command.StartsWith(">fhz ") && long.TryParse(command.Substring(5), out value))
                {
                    Frequency = value;
                    return "ok";
                }
                if (command.StartsWith(">modestr ") && command.Length > 9)
                {
                    Mode = command.Substring(9);
                    return "ok";
                }
                return "error: unknown command";
            }
        }

        /// <summary>
        /// The receiver's own controls: the commands Handle takes, and ">offset N".
        /// </summary>
        public string Operate(string line)
        {
            long value;
            if (line.StartsWith(">offset ") && long.TryParse(line.Substring(8), out value))
            {
                lock (gate)
                    Offset = value;
                return "ok";
            }
            return Handle(line);
        }
    }
}
