// Stand-in for the MapiMailMessage helper class (outside code, not served by any registry here): it
// hands the message on to the system's Simple MAPI MAPISendMail, which opens the default mail
// client. Only the members the client calls are here; the code names the class without a namespace.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// A mail with recipients and attached files, shown in the default mail client before it is sent.
/// </summary>
public class MapiMailMessage
{
    private const int MapiTo = 1;
    private const int MapiLogonUi = 0x1;
    private const int MapiDialog = 0x8;

    private readonly string _subject;
    private readonly string _body;

    /// <summary>
    /// Creates a mail with the given subject and text.
    /// </summary>
    public MapiMailMessage(string subject, string body)
    {
        _subject = subject;
        _body = body;
        Recipients = new List<string>();
        Files = new List<string>();
    }

    /// <summary>
    /// Gets the addresses the mail is sent to.
    /// </summary>
    public List<string> Recipients { get; }

    /// <summary>
    /// Gets the paths of the files attached to the mail.
    /// </summary>
    public List<string> Files { get; }

    /// <summary>
    /// Opens the mail in the default mail client.
    /// </summary>
    /// <returns>0 when the mail was handed over, otherwise the MAPI error code (1 when the user cancelled).</returns>
    public int ShowDialog()
    {
        var recipients = new MapiRecipDesc[Recipients.Count];
        for (int i = 0; i < recipients.Length; i++)
        {
            recipients[i] = new MapiRecipDesc { RecipClass = MapiTo, Name = Recipients[i], Address = "SMTP:" + Recipients[i] };
        }

        var files = new MapiFileDesc[Files.Count];
        for (int i = 0; i < files.Length; i++)
        {
            files[i] = new MapiFileDesc { Position = -1, PathName = Files[i], FileName = System.IO.Path.GetFileName(Files[i]) };
        }

        IntPtr recipientBlock = ToBlock(recipients);
        IntPtr fileBlock = ToBlock(files);
        try
        {
            var message = new MapiMessage
            {
                Subject = _subject,
                NoteText = _body,
                RecipCount = recipients.Length,
                Recips = recipientBlock,
                FileCount = files.Length,
                Files = fileBlock
            };

            return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MapiLogonUi | MapiDialog, 0);
        }
        finally
        {
            FreeBlock<MapiRecipDesc>(recipientBlock, recipients.Length);
            FreeBlock<MapiFileDesc>(fileBlock, files.Length);
        }
    }

    private static IntPtr ToBlock<T>(T[] items)
    {
        if (items.Length == 0)
        {
            return IntPtr.Zero;
        }

        int size = Marshal.SizeOf(typeof(T));
        IntPtr block = Marshal.AllocHGlobal(size * items.Length);
        for (int i = 0; i < items.Length; i++)
        {
            Marshal.StructureToPtr(items[i], IntPtr.Add(block, i * size), false);
        }

        return block;
    }

    private static void FreeBlock<T>(IntPtr block, int count)
    {
        if (block == IntPtr.Zero)
        {
            return;
        }

        int size = Marshal.SizeOf(typeof(T));
        for (int i = 0; i < count; i++)
        {
            Marshal.DestroyStructure(IntPtr.Add(block, i * size), typeof(T));
        }

        Marshal.FreeHGlobal(block);
    }

    [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
    private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private class MapiMessage
    {
        public int Reserved;
        public string Subject;
        public string NoteText;
        public string MessageType;
        public string DateReceived;
        public string ConversationId;
        public int Flags;
        public IntPtr Originator;
        public int RecipCount;
        public IntPtr Recips;
        public int FileCount;
        public IntPtr Files;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct MapiRecipDesc
    {
        public int Reserved;
        public int RecipClass;
        public string Name;
        public string Address;
        public int EntryIdSize;
        public IntPtr EntryId;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct MapiFileDesc
    {
        public int Reserved;
        public int Flags;
        public int Position;
        public string PathName;
        public string FileName;
        public IntPtr FileType;
    }
}
