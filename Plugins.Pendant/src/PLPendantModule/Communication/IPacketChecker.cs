namespace Plugins.Pendant.PLPendantModule.Communication {
    // обертывает данные в пакеты с проверкой,
    // добавляет id пакета (опционально),
    // контролирует длину
    public interface IPacketChecker {
        // преобразует пакет в массив байт, выполняет его обертку нужными заголовками, проверками и т.д.
        byte[] prepare(byte[] a_packet);

        // преобразует массив байт в пакет, выполняет проверки и т.д.
        byte[] parse(byte[] a_packet);
    }
}
