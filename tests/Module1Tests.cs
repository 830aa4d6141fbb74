using System;
using System.IO;
using System.Text;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using MailLibrary;
using MimeKit;
using Xunit;
using static Module1;

public unsafe class Module1Tests
{
    /// <summary>
    /// Control ids that must read enabled once an export ends; the stub's czn creates a missing
    /// control already enabled, so an id the export never touches also passes.
    /// </summary>
    private static readonly int[] ExportButtons = { 1018, 1019, 1020, 1022, 1025, 1069, 1062 };

    private static string NewFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(path);
        return path;
    }

    // A storage of two messages, the second with an attachment, open in the main dialog.
    private static PersonalStorage OpenStorage(CEmailRecoveryDlg* dialog)
    {
        string folder = NewFolder();
        for (int i = 1; i <= 2; i++)
        {
            BodyBuilder body = new BodyBuilder { TextBody = "Body " + i };
            // Only the second message gets report.txt, holding "attached text"; the attachment
            // export relies on it.
            if (i == 2)
            {
                body.Attachments.Add("report.txt", Encoding.UTF8.GetBytes("attached text"));
            }
            // Files are 1.eml and 2.eml; GetContents sorts by name, so index 0 of the listing is
            // "Message 1" and index 1 is "Message 2".
            new MimeMessage { Subject = "Message " + i, Body = body.ToMessageBody() }.WriteTo(Path.Combine(folder, i + ".eml"));
        }
        PersonalStorage storage = PersonalStorage.FromFile(folder);
        InitDialogState(dialog);
        SetStorageHandle(&dialog->m_storage, storage);
        SetMessageInfoCollection(&dialog->m_messages, storage.RootFolder.GetContents());
        return storage;
    }

    // Runs the items export into output and checks that the seven buttons end enabled.
    private static void ExportItems(CEmailRecoveryDlg* dialog, string output)
    {
        // fixed pins the string so the char* stored in m_strFolder stays valid; the export must
        // finish inside this block.
        fixed (char* folder = output)
        {
            CExportListItems export = new CExportListItems { m_pMainDlg = dialog };
            export.m_strFolder.m_pszData = folder;
            ExportListThreadProc(&export);
            foreach (int id in ExportButtons)
            {
                // czn keys controls by parent address and id, so this reads the ones registered
                // under the export struct's address.
                Assert.Equal(1, czn((CWnd*)&export, id)->m_bEnabled);
            }
        }
    }

    [Fact]
    public void StartExitsWithZero()
    {
        Assert.Equal(0, Main());
    }

    [Fact]
    public void DialogStateHoldsTheStorageUntilReset()
    {
        CEmailRecoveryDlg dialog = default;
        PersonalStorage storage = OpenStorage(&dialog);
        Assert.Same(storage, GetStorageFromHandle(&dialog.m_storage));
        ResetDialogState(&dialog);
        // new long[6] is six zeros: after the reset no slot still holds a handle.
        Assert.Equal(new long[6], new[] { dialog.m_storage.Handle, dialog.m_messages.Handle, dialog.m_keyValidater.Handle, dialog.m_message.Handle, dialog.m_folder.Handle, dialog.m_messageInfo.Handle });
    }

    [Fact]
    public void ExportItemsWritesEveryMessageAndEnablesTheButtonsAgain()
    {
        CEmailRecoveryDlg dialog = default;
        OpenStorage(&dialog);
        // The items subfolder does not exist yet, so the export has to create it; files are named
        // by list position, and 2.msg holds the second message.
        string output = Path.Combine(NewFolder(), "items");
        ExportItems(&dialog, output);
        Assert.Equal("Message 2", MimeMessage.Load(Path.Combine(output, "2.msg")).Subject);
        Assert.Equal(2, Directory.GetFiles(output).Length);
    }

    [Fact]
    public void ExportAttachmentsWritesTheirContent()
    {
        CEmailRecoveryDlg dialog = default;
        OpenStorage(&dialog);
        string output = NewFolder();
        fixed (char* folder = output)
        {
            CExportListAttachment export = new CExportListAttachment { m_pMainDlg = &dialog };
            export.m_strFolder.m_pszData = folder;
            InitExportAttachmentDialog(&export);
            ExportAttachmentThreadProc(&export);
        }
        Assert.Equal("attached text", File.ReadAllText(Path.Combine(output, "report.txt")));
    }

    [Fact]
    public void SaveMessageWritesTheCurrentMessage()
    {
        CEmailRecoveryDlg dialog = default;
        PersonalStorage storage = OpenStorage(&dialog);
        // Index 1 is the second listed file, so the saved message must carry the subject "Message
        // 2".
        SetMapiMessage(&dialog.m_message, storage.ExtractMessage(GetMessageInfoCollection(&dialog.m_messages)[1]));
        string output = Path.Combine(NewFolder(), "saved.msg");
        fixed (char* path = output)
        {
            CMessageSaveData save = new CMessageSaveData { m_pMainDlg = &dialog };
            save.m_strPath.m_pszData = path;
            MessageThreadProc(&save);
        }
        Assert.Equal("Message 2", MimeMessage.Load(output).Subject);
    }

    [Fact]
    public void OnlineAccountReceivesEveryMessage()
    {
        CEmailRecoveryDlg dialog = default;
        OpenStorage(&dialog);
        string account = NewFolder();
        CSaveOffice265 save = new CSaveOffice265 { m_pMainDlg = &dialog };
        // AllocMailsStoreHandle's result is passed on as the slot SetMailsStore fills.
        SetMailsStore(AllocMailsStoreHandle(&save.m_store), new MailsStore(account));
        MessageOffice365ThreadProc(&save);
        // The store names each added file by the count already in the folder plus one, so two
        // messages give 1.eml and 2.eml.
        Assert.Equal(2, Directory.GetFiles(account, "*.eml").Length);
    }

    [Fact]
    public void ItemFileIsCreatedAndClosed()
    {
        string path = Path.Combine(NewFolder(), "item.bin");
        item_file* file = null;
        fixed (char* name = path)
        {
            Assert.Equal(1, OpenItemFile(null, name, (ulong)path.Length, &file, null));
        }
        Assert.True(File.Exists(path));
        Assert.Equal(1, CloseItemFile(null, &file, null));
        Assert.True(file == null);
    }

    [Fact]
    public void CharBuffersOnBothSidesOfTheSplitAreFreed()
    {
        // 2048 chars are 4096 bytes, the first size that goes to the large-block allocator.
        foreach (ulong count in new ulong[] { 10, 2048 })
        {
            char* buffer = AllocateCharBuffer(null, count);
            buffer[count - 1] = 'x';
            FreeMemoryBlock(buffer);
        }
    }

    [Fact]
    public void CopyOntoAnExistingFileFailsWithFileExists()
    {
        string folder = NewFolder();
        string source = Path.Combine(folder, "a.txt");
        string target = Path.Combine(folder, "b.txt");
        File.WriteAllText(source, "text");
        fixed (char* from = source, to = target)
        {
            // The first copy succeeds because b.txt is absent; the second, with fail-if-exists 1,
            // returns 0 and leaves last error 80.
            Assert.Equal(1, CopyFile(from, to, 1));
            Assert.Equal("text", File.ReadAllText(target));
            Assert.Equal(0, CopyFile(from, to, 1));
        }
        // 80 is 0x50, so the HRESULT built from it is 0x80070050, which the thrown COleException
        // carries.
        Assert.Equal(unchecked((int)0x80070050), Assert.Throws<COleException>(ThrowLastWin32Error).m_sc);
    }

    [Fact]
    public void MarkedFolderTreeItemReadsZero()
    {
        CFolderTreeCtrl1 tree = default;
        SetFolderTreeItemState(&tree, (_TREEITEM*)1);
        Assert.Equal(0, GetFolderTreeItemState(&tree, (_TREEITEM*)1));
    }

    [Fact]
    public void StringsCompareAndSearch()
    {
        fixed (char* text = "C:\\mail\\inbox.pst", same = "C:\\mail\\inbox.pst")
        {
            ATL.bf str = new ATL.bf { m_pszData = text };
            Assert.True(IsStringEqual(&str, same));
            // In C:\mail\inbox.pst the backslashes sit at indexes 2 and 7; the last one, at 7, is
            // returned.
            Assert.True(FindLastChar(text, '\\') == text + 7);
        }
    }

    [Fact]
    public void TransparentLabelDrawsOnTheHollowBrush()
    {
        CDC dc = default;
        // The stub hands stock object 5 the handle 6, so only that index matches; the call also
        // sets background mode 1 on the DC.
        Assert.True(OnTransparentCtlColor(null, &dc, 0) == GetStockObject(5));
        Assert.Equal(1, dc.m_nBkMode);
    }

    [Fact]
    public void BuffersAreNullForZeroAndRefuseCountsAboveTheLimit()
    {
        Assert.True(AllocateCharBuffer(null, 0) == null);
        Assert.True(AllocateElementBuffer(null, 0) == null);
        // 2^63 chars and 2^59 elements are the counts refused; a zero count gives null rather than
        // a block.
        Assert.Throws<OutOfMemoryException>(() => { AllocateCharBuffer(null, 9223372036854775808ul); });
        Assert.Throws<OutOfMemoryException>(() => { AllocateElementBuffer(null, 576460752303423488ul); });
    }

    [Fact]
    public void ItemFileFailsWithoutASlotOrAFolder()
    {
        string path = Path.Combine(NewFolder(), "missing", "item.bin");
        item_file* file = null;
        fixed (char* name = path)
        {
            Assert.Equal(-1, OpenItemFile(null, name, (ulong)path.Length, null, null));
            Assert.Equal(-1, OpenItemFile(null, name, (ulong)path.Length, &file, null));
        }
        Assert.True(file == null);
        Assert.Equal(-1, CloseItemFile(null, null, null));
    }

    [Fact]
    public void ErrorsAndFileCallsReportFailure()
    {
        // E_OUTOFMEMORY becomes a CMemoryException, while 0x80004005 comes back unchanged in m_sc.
        Assert.Throws<CMemoryException>(() => ThrowOleError(unchecked((int)0x8007000E)));
        Assert.Equal(unchecked((int)0x80004005), Assert.Throws<COleException>(() => ThrowOleError(unchecked((int)0x80004005))).m_sc);
        string folder = NewFolder();
        string file = Path.Combine(folder, "a.txt");
        File.WriteAllText(file, "text");
        fixed (char* name = file, existing = folder)
        {
            Assert.Equal(1, DeleteFile(name));
            Assert.False(File.Exists(file));
            // A second delete finds no file and returns 0, as does creating a folder that already
            // exists.
            Assert.Equal(0, DeleteFile(name));
            Assert.Equal(0, CreateDirectory(existing, null));
        }
    }

    [Fact]
    public void UnsetFolderTreeItemReadsMinusOne()
    {
        CFolderTreeCtrl1 tree = default;
        Assert.Equal(-1, GetFolderTreeItemState(&tree, (_TREEITEM*)2));
    }

    [Fact]
    public void DifferentStringsAndAbsentCharsAreNotFound()
    {
        fixed (char* text = "inbox.pst", other = "outbox.pst")
        {
            ATL.bf str = new ATL.bf { m_pszData = text };
            Assert.False(IsStringEqual(&str, other));
            Assert.True(FindLastChar(text, '\\') == null);
        }
    }

    [Fact]
    public void ExportOfAnEmptyListWritesNothingAndEnablesTheButtonsAgain()
    {
        CEmailRecoveryDlg dialog = default;
        OpenStorage(&dialog);
        // An empty listing replaces the two-message one, so no file is written, yet the buttons
        // still end enabled.
        SetMessageInfoCollection(&dialog.m_messages, new MessageInfoCollection());
        string output = NewFolder();
        ExportItems(&dialog, output);
        Assert.Empty(Directory.GetFileSystemEntries(output));
    }

    [Fact]
    public void CopiedMessageHandleHoldsTheSameMessage()
    {
        CEmailRecoveryDlg dialog = default;
        PersonalStorage storage = OpenStorage(&dialog);
        MapiMessage message = storage.ExtractMessage(GetMessageInfoCollection(&dialog.m_messages)[0]);
        SetMapiMessage(&dialog.m_message, message);
        TimerHandle copy = default;
        // The copy holds the same object, not a clone, so both slots give back that one message.
        CopyMapiMessageHandle(AllocMapiMessageHandle(&copy), &dialog.m_message);
        Assert.Same(message, GetMapiMessage(&copy));
        Assert.Same(message, GetMapiMessage(&dialog.m_message));
    }
}
