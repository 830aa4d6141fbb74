/*
 * Holds process-wide state and the start of the program. Sixteen message maps sit in one zeroed
 * block made when the class is first used, and each accessor returns its own fixed slot, so
 * repeated calls give the same address. ced fills the main dialog's six handle slots and cge frees
 * the same six in the same order. cee puts a zeroed item_file on the process heap before libcfile
 * initializes its handle, and Main builds an app and a dialog and tears them down at once.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Raw pointers: whatever they point at must stay alive and in place while they are set.
    /// </summary>
    internal static CExportListAttachment* ExportListAttachmentdialog;
    internal static CExportListItems* ExportListDlg;
    internal static CMessageSaveData* MessagemyPtr;
    internal static CSaveOffice265* bno;

    // One message map per class, made once, in the order of the functions below.
    private static readonly AFX_MSGMAP* messageMaps = (AFX_MSGMAP*)NativeMemory.AllocZeroed(16, (nuint)sizeof(AFX_MSGMAP));

    internal static AFX_MSGMAP* bvo()
    {
        return messageMaps;
    }

    internal static AFX_MSGMAP* bzi()
    {
        return messageMaps + 1;
    }

    internal static AFX_MSGMAP* cao()
    {
        return messageMaps + 2;
    }

    internal static AFX_MSGMAP* cav()
    {
        return messageMaps + 3;
    }

    internal static AFX_MSGMAP* cbd()
    {
        return messageMaps + 4;
    }

    internal static AFX_MSGMAP* cbh()
    {
        return messageMaps + 5;
    }

    internal static AFX_MSGMAP* cdo()
    {
        return messageMaps + 6;
    }

    internal static AFX_MSGMAP* cjn()
    {
        return messageMaps + 7;
    }

    internal static AFX_MSGMAP* cke()
    {
        return messageMaps + 8;
    }

    internal static AFX_MSGMAP* cll()
    {
        return messageMaps + 9;
    }

    internal static AFX_MSGMAP* cnq()
    {
        return messageMaps + 10;
    }

    internal static AFX_MSGMAP* cpn()
    {
        return messageMaps + 11;
    }

    internal static AFX_MSGMAP* crf()
    {
        return messageMaps + 12;
    }

    internal static AFX_MSGMAP* ctv()
    {
        return messageMaps + 13;
    }

    internal static AFX_MSGMAP* cve()
    {
        return messageMaps + 14;
    }

    internal static AFX_MSGMAP* cxh()
    {
        // Offset 15 is the last of the sixteen slots.
        return messageMaps + 15;
    }

    internal static void ced(CEmailRecoveryDlg* dialog)
    {
        AllocStorageHandle(&dialog->m_storage);
        AllocMessageInfoCollectionHandle(&dialog->m_messages);
        AllocKeyValidaterHandle(&dialog->m_keyValidater);
        AllocMapiMessageHandle(&dialog->m_message);
        AllocFolderHandle(&dialog->m_folder);
        AllocMessageInfoHandle(&dialog->m_messageInfo);
    }

    internal static void cge(CEmailRecoveryDlg* dialog)
    {
        FreeStorageHandle(&dialog->m_storage);
        FreeMessageInfoCollectionHandle(&dialog->m_messages);
        FreeKeyValidaterHandle(&dialog->m_keyValidater);
        FreeMessageHandle(&dialog->m_message);
        FreeFolderHandle(&dialog->m_folder);
        FreeMessageInfoHandle(&dialog->m_messageInfo);
    }

    /// <summary>
    /// Allocates the item_file on the process heap and initializes its libcfile handle. On failure
    /// the item_file stays allocated for the caller to close.
    /// </summary>
    internal static int cee(CEmailRecoveryDlg* dialog, item_file** item_file, long** error)
    {
        // Flag 8 zeroes the memory: libcfile only fills a null handle.
        *item_file = (item_file*)HeapAlloc(GetProcessHeap(), 8u, (ulong)sizeof(item_file));
        // libcfile returns 1 on success and -1, with *error set, on failure; the result passes
        // through unchanged.
        return libcfile_file_initialize(&(*item_file)->Handle, error);
    }

    internal static int Main()
    {
        // Both structs live on Main's stack, so the addresses passed below are valid only until
        // Main returns.
        CEmailRecoveryApp app = default;
        CEmailRecoveryDlg dialog = default;
        InitDialogState(&dialog);
        // No window system runs the dialog here, so it closes at once.
        ResetDialogState(&dialog);
        ReleaseDialog(&dialog);
        DestroyApp(&app);
        return 0;
    }
}
