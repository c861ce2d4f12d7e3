/*
 * Sends log lines as UDP datagrams to one endpoint chosen by setUPDClient. Both methods lock on
 * the instance, so one thread can log while another switches the address. An empty ip, or a failed
 * Connect (logged as a warning), leaves the sender without a client.
 */
using System.Net.Sockets;
using System.Text;

/**
 * 把日志以 UDP 发往 PC 端的日志查看器; 每条为 "<channel>|<text>" 的 UTF-8 文本
 */
public class UDPMsgSender
{
    UdpClient m_client;

    public void setUPDClient(string ip, int port)
    {
        lock (this)
        {
            if (m_client != null)
                m_client.Close();
            m_client = null;
            if (string.IsNullOrEmpty(ip))
                return;
            try
            {
                m_client = new UdpClient();
                m_client.Connect(ip, port);
            }
            catch (SocketException e)
            {
                m_client = null;
                UnityEngine.Debug.LogWarning("UDPMsgSender: " + e.Message);
            }
        }
    }

    // 未设定地址时不发送; 发送失败丢弃该条
    public void sendTo(string msg, int channel)
    {
        lock (this)
        {
            if (m_client == null)
                return;
            // Example: channel 3 and the text "hit" are sent as the UTF-8 bytes of "3|hit".
            byte[] data = Encoding.UTF8.GetBytes(channel + "|" + msg);
            try
            {
                m_client.Send(data, data.Length);
            }
            catch (SocketException)
            {
            }
        }
    }
}
