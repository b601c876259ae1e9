/*
 * Byte-level link with millisecond timeouts, a pluggable packet checker, and send, read,
 * send-and-read and flush operations.
 */
namespace Plugins.Pendant.PLPendantModule.Communication {
    public interface ICommunicator {
        void set_read_timeout(int a_to_ms);
        void set_write_timeout(int a_to_ms);

        void set_pack_checker(IPacketChecker a_checker);
        void send(byte[] a_packet);
        byte[] send_and_read(byte[] a_packet);
        byte[] read();
        void flush();
    }
}
