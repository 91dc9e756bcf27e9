/*
 * Maps a numeric socket type to the client, receiver, sender and packet classes, and creates their
 * instances by reflection. Init must be called before any Get method, because they all read the
 * configuration it builds. SocketCO holds the configured types. It also binds a delegate to the
 * packet class's public static GetInstance method, which supplies every outgoing packet. Socket
 * types from BATTLE upward get a KcpClient; lower types get a SocketClient.
 */
using System;
using KcpProject;

namespace Framework
{

    public class SocketType
    {
        /// <summary>
        /// GetSocketClass treats any value at or above BATTLE as a KCP socket, so only the ordering
        /// of these numbers matters there.
        /// </summary>
        public const int LOGIN = 0;            //登陆
        public const int LOGIC = 1;            //逻辑
        public const int BATTLE = 10;           //战斗服
    }

    public class SocketCO
    {
        //Tcp socket
        public Type socketClientClass;
        public Type msgReceiveClass;
        public Type msgSenderClass;

        /// <summary>
        /// This class must expose a public static parameterless GetInstance. If it is missing,
        /// GetMethod returns null and CreateDelegate throws. If GetInstance cannot bind to
        /// Func&lt;IMsgPacket&gt;, the false flag makes CreateDelegate return null, and the first
        /// CreateIMsgPacket call then throws NullReferenceException.
        /// </summary>
        public Type msgPacketClass;


        //Kcp socket
        /// <summary>
        /// 创建一个 IMsgPacket 接口的包
        /// 之所以添加了这个成员（这里指定为协议消息封装类MsgPacket)，
        /// 是因为IMsgPacket是走的消息池的，
        /// 所以使用构造函数的方式似乎没有预期效果，不过这样可以获得与消息池相同 的效果 
        /// </summary>
        public Func<IMsgPacket> CreateIMsgPacket;

        public SocketCO(Type socketClientClass, Type msgReceiveClass, Type msgSenderClass, Type msgPacketClass)
        {
            this.socketClientClass = socketClientClass;
            this.msgReceiveClass = msgReceiveClass;
            this.msgSenderClass = msgSenderClass;
            this.msgPacketClass = msgPacketClass;

            System.Reflection.MethodInfo info = msgPacketClass.GetMethod(
                                                    "GetInstance",
                                                    System.Reflection.BindingFlags.Public |
                                                    System.Reflection.BindingFlags.Static
                                                );

            CreateIMsgPacket = (Func<IMsgPacket>)Delegate
                                                 .CreateDelegate(typeof(Func<IMsgPacket>),
                                                                    info,
                                                                    false);
        }

        /// <summary>
        /// The choice depends only on the number: 1 gives SocketClient, while 10 or 11 gives
        /// KcpClient.
        /// </summary>
        public Type GetSocketClass(int socketType)
        {
            if (socketType >= SocketType.BATTLE)
            {
                return typeof(KcpClient);
            }
            return typeof(SocketClient);
        }
    }

    /// <summary>
    /// 通信创建工厂类
    ///     1. 根据socketType返回对应的SocketClient
    ///     2. 根据socketType返回Kcp Socket对应的KcpClient
    /// </summary>
    public static class SocketFactory
    {
        private static SocketCO curSocketCfg = null;

        public static void Init()
        {
            // The same ByteMsg receiver, sender and packet classes serve every socket type.
            curSocketCfg = new SocketCO(typeof(SocketClient), typeof(ByteMsgReceiver), typeof(ByteMsgSender), typeof(ByteMsgPacket));

        }

        /// <summary>
        /// 获取ISocketClient实例
        /// </summary>
        /// <param name="socketType"></param>
        /// <param name="msgHandler"></param>
        /// <returns></returns>
        public static ISocketClient GetSocketClient(int socketType, Action<IMsgPacket, int> msgHandler)
        {
            var classType = curSocketCfg.GetSocketClass(socketType);
            var paramTypes = new Type[] { typeof(int), typeof(Action<IMsgPacket, int>) };
            var paramValues = new object[] { socketType, msgHandler };
            // Needs a public constructor taking (int, Action<IMsgPacket, int>). If none exists,
            // GetConstructor returns null and the method returns null rather than throwing.
            var constructorInfo = classType.GetConstructor(paramTypes);
            ISocketClient socketClient = null;
            if (constructorInfo != null)
            {
                socketClient = constructorInfo.Invoke(paramValues) as ISocketClient;
            }

            return socketClient;
        }

        /// <summary>
        /// 获取IMsgReceiver实例
        /// </summary>
        /// <param name="socketType"></param>
        /// <param name="socketClient"></param>
        /// <returns></returns>
        public static IMsgReceiver GetMsgReceiver(int socketType, ISocketClient socketClient)
        {
            var classType = curSocketCfg.msgReceiveClass;
            var paramTypes = new Type[] { typeof(ISocketClient) };
            var paramValues = new object[] { socketClient };
            // socketType is not consulted here. If the class lacks a constructor taking
            // ISocketClient, constructorInfo is null and Invoke throws NullReferenceException. The
            // same applies in GetMsgSender.
            var constructorInfo = classType.GetConstructor(paramTypes);
            var msgReceiver = constructorInfo.Invoke(paramValues);
            return msgReceiver as IMsgReceiver;
        }

        /// <summary>
        /// 获取IMsgSender实例
        /// </summary>
        /// <param name="socketType"></param>
        /// <param name="socketClient"></param>
        /// <returns></returns>
        public static IMsgSender GetMsgSender(int socketType, ISocketClient socketClient)
        {
            var classType = curSocketCfg.msgSenderClass;
            var paramTypes = new Type[] { typeof(ISocketClient) };
            var paramValues = new object[] { socketClient };
            var constructorInfo = classType.GetConstructor(paramTypes);
            var msgSender = constructorInfo.Invoke(paramValues);
            return msgSender as IMsgSender;
        }

        /// <summary>
        /// 从消息池根据类型请求package
        /// </summary>
        /// <param name="socketType"></param>
        /// <returns></returns>
        public static IMsgPacket GetMsgPackage(int socketType)
        {
            //  everytime return a new instance,which is pooled
            return curSocketCfg.CreateIMsgPacket();
        }
    }
}
