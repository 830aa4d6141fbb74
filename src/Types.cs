// The program's own types that Program.cs uses. Each handle slot holds one GCHandle, and the code
// reads and writes it as one long, so the slots and item_file are exactly 8 bytes.
internal struct ThreadContext
{
    internal long Handle;
}

internal struct CursorState
{
    internal long Handle;
}

internal struct MessageQueue
{
    internal long Handle;
}

internal struct TimerHandle
{
    internal long Handle;
}

internal struct LayoutInfo
{
    internal long Handle;
}

internal struct EventHandle
{
    internal long Handle;
}

internal struct SocketAddress
{
    internal long Handle;
}

internal struct item_file
{
    // The libcfile file handle.
    internal long Handle;
}

internal class keyValidater
{
}

/// <summary>
/// The main dialog's state is six one-long handle slots, each of its own struct type; after
/// ResetDialogState all six read zero, which the tests check.
/// </summary>
internal struct CEmailRecoveryDlg
{
    internal MessageQueue m_storage;
    internal ThreadContext m_messages;
    internal CursorState m_keyValidater;
    internal TimerHandle m_message;
    internal EventHandle m_folder;
    internal LayoutInfo m_messageInfo;
}

/// <summary>
/// m_pMainDlg points at the main dialog whose storage and message list the export reads;
/// m_strFolder must hold a NUL-terminated UTF-16 path, since the export reads it as a C string.
/// </summary>
internal unsafe struct CExportListItems
{
    internal CEmailRecoveryDlg* m_pMainDlg;
    internal ATL.bf m_strFolder;
}

internal unsafe struct CExportListAttachment
{
    internal CEmailRecoveryDlg* m_pMainDlg;
    internal ATL.bf m_strFolder;
}

/// <summary>
/// m_strPath is the full file path the current message is saved to, not a folder.
/// </summary>
internal unsafe struct CMessageSaveData
{
    internal CEmailRecoveryDlg* m_pMainDlg;
    internal ATL.bf m_strPath;
}

/// <summary>
/// m_store is a handle slot that must already hold the MailsStore before cua reads it.
/// </summary>
internal unsafe struct CSaveOffice265
{
    internal CEmailRecoveryDlg* m_pMainDlg;
    internal SocketAddress m_store;
}

/// <summary>
/// These carry no fields, so sizeof gives one byte for each.
/// </summary>
internal struct CEmailRecoveryApp { }
internal struct CAboutDlg { }
internal struct CFindFiles { }
internal struct browsefile { }
internal struct CFolderTreeCtrl1 { }
internal struct CExplorer1 { }
internal struct CCheckHeadCtrl { }
internal struct CCheckListCtrl { }
internal struct CColorStatic { }
internal struct CTransparentStatic { }
internal struct CSplitterControl { }
internal struct Splitter { }
internal struct Splitter3 { }
internal struct CToolBar24 { }
internal struct COXToolTipCtrl { }
internal struct CBPCtrlAnchorMap { }
internal struct CStdioFileEx { }
