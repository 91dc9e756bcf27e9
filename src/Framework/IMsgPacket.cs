namespace Framework
{
    /// <summary>
    /// One framed message. Sending: set ExtId, Cmd, SeqNo, UpTag and the body (SetSendData), then
    /// Serialize fills Buffer with the frame. Receiving: parseHead reads the header fields and
    /// Buffer is set to the body.
    /// </summary>
    public interface IMsgPacket
    {
        int PacketSize { get; }

        int SeqNo { set; }

        byte[] Buffer { get; set; }

        short ExtId { get; set; }

        byte Cmd { get; set; }

        short ResultCode { get; }

        byte UpTag { get; set; }

        byte DownTag { get; }

        void parseHead(byte[] head);

        void SetSendData(byte[] data);

        void Serialize();
    }
}
