/*
 * Lazily created singleton that maps integer keys to UdpHandle instances. GetUdpClient creates a
 * handle the first time a key is used. Close(key) closes one handle and drops it; Close() does the
 * same for every handle.
 */
using System.Collections.Generic;

namespace Framework
{
    public class UdpManager
    {
        private static UdpManager uniqueInstance;

        public static UdpManager Instance {
            get {
                // The instance is created on first access, with no locking.
                if (uniqueInstance == null)
                {
                    uniqueInstance = new UdpManager();
                }
                return uniqueInstance;
            }
        }

        private Dictionary<int, UdpHandle> udpClients;

        private UdpManager()
        {
            udpClients = new Dictionary<int, UdpHandle>();
        }

        public UdpHandle GetUdpClient(int key)
        {
            if (!udpClients.ContainsKey(key))
            {
                UdpHandle udpClient = new UdpHandle();
                udpClient.Key = key;
                udpClients[key] = udpClient;
            }
            return udpClients[key];
        }

        public void Start(int key)
        {
            // An unknown key gets a new handle first, and that handle has no socket until Connect
            // is called.
            UdpHandle udp = GetUdpClient(key);
            udp.Start();
        }

        public void Close(int key)
        {
            if (udpClients.ContainsKey(key))
            {
                udpClients[key].Close();
                udpClients.Remove(key);
            }
        }

        public void Close()
        {
            // The keys are copied first because removing entries while enumerating Keys throws
            // InvalidOperationException.
            LinkedList<int> keyList = new LinkedList<int>();
            foreach (int key in udpClients.Keys)
            {
                keyList.AddLast(key);
            }
            foreach (int key in keyList)
            {
                UdpHandle udp = udpClients[key];
                udp.Close();
                udpClients.Remove(key);
            }
        }

    }
}
