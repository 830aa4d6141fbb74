/*
 * Static helpers connect native MFC-style dialog and control structures to managed objects, Win32
 * calls and C-runtime calls; many of them forward to a single helper or return a constant. A
 * recurring pattern keeps a managed object reachable from native memory: a slot's first eight
 * bytes hold a GCHandle stored as a 64-bit integer. Alloc* writes a new handle with no target,
 * Set* replaces the target, Get* reads and casts it, and Free* releases the handle and zeroes the
 * slot, so a slot must be allocated before Set or Get and freed once. The Allocate*Buffer helpers
 * reject oversized counts, turn the count into bytes, and pick byq for blocks of 4096 bytes or
 * more and @new for smaller ones. The thread procedures store their dialog argument in a static
 * field before running its work.
 */
using System;
using System.Runtime.InteropServices;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using MailLibrary;

internal unsafe partial class Module1
{
    internal static CRuntimeClass* GetAboutRuntimeClass()
    {
        // Returns whatever czt returns; the browse, export, find, message-save and Office
        // runtime-class getters below make the same call.
        return czt();
    }

    internal static void DoAboutDataExchange(CAboutDlg* dialog, CDataExchange* pDX)
    {
    }

    internal static int CreateDialogFromTemplate(CDialog* dialog, uint nIDTemplate, CWnd* pParentWnd)
    {
        // The template ID is cast to 16 bits before bub receives it, so 0x10065 arrives as 0x0065
        // (101).
        return bub(dialog, (ushort)nIDTemplate, pParentWnd);
    }

    internal static void DumpObject(CObject* obj, CDumpContext* dc)
    {
    }

    internal static void AssertValidObject(CObject* obj)
    {
    }

    internal static void SerializeObject(CObject* obj, CArchive* ar)
    {
    }

    internal static void DoWndDataExchange(CWnd* wnd, CDataExchange* pDX)
    {
    }

    internal static void FreeMemoryBlock(void* p)
    {
        delete(p);
    }

    internal static void ResetAnchorMap(CBPCtrlAnchorMap* anchorMap)
    {
    }

    internal static CRuntimeClass* GetBrowseRuntimeClass()
    {
        return czt();
    }

    internal static AFX_MSGMAP* GetBrowseMessageMap(browsefile* browse)
    {
        return bvo();
    }

    internal static void PreSubclassExplorer(CExplorer1* explorer)
    {
        daz((CWnd*)explorer);
    }

    internal static void ReleaseSplitterBuffer(Splitter* splitter)
    {
        bxl((std.cd*)splitter);
    }

    internal static void ReleaseAtlBuffer(ATL.ModuleInfo* module)
    {
    }

    internal static void ReleaseStdBuffer(std.cd* buffer)
    {
        bxl(buffer);
    }

    internal static void FreeMessageInfoCollectionHandle(ThreadContext* slot)
    {
        // The slot's first eight bytes are read back as the handle's IntPtr. After Free the slot
        // is zeroed, and GCHandle.FromIntPtr throws on zero, so any later Get, Set or Free on this
        // slot throws until the slot is allocated again.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    internal static void FreeKeyValidaterHandle(CursorState* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    internal static PersonalStorage GetStorageFromHandle(MessageQueue* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        // A target that is not a PersonalStorage makes the cast throw InvalidCastException; a slot
        // that was allocated but never set returns null.
        return (PersonalStorage)handle.Target;
    }

    internal static PersonalStorage GetStorageFromHandleCopy(MessageQueue* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        // Does the same work as GetStorageFromHandle: it reads the handle from the slot and casts
        // its current target.
        return (PersonalStorage)handle.Target;
    }

    internal static MessageQueue* SetStorageHandle(MessageQueue* slot, PersonalStorage storage)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        // Only the handle's target changes, so the integer stored in the slot stays valid and is
        // not rewritten.
        handle.Target = storage;
        return slot;
    }

    internal static void FreeStorageHandle(MessageQueue* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    internal static void FreeMessageHandle(TimerHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    internal static EventHandle* SetFolderHandle(EventHandle* slot, FolderInfo folder)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = folder;
        return slot;
    }

    internal static void FreeFolderHandle(EventHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    internal static EventHandle* AllocFolderHandle(EventHandle* slot)
    {
        *(long*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
        return slot;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsStringEqual(ATL.bf* str1, char* psz2)
    {
        // True only when czw returns zero; the return attribute above marshals the bool as a
        // single byte.
        return czw(str1, psz2) == 0;
    }

    internal static void ReleaseLocaleFacet(std.LocaleFacet* facet)
    {
    }

    internal static void ReleaseStreamBuffer(std.StreamBuffer* buffer)
    {
    }

    internal static void ReleaseStdCnBuffer(std.cn._Bxty* buffer)
    {
    }

    internal static void ReleaseUnionBlockBuffer(std.UnionBlock._Bxty* buffer)
    {
    }

    internal static ulong GetMaxAllocCount(std.ca* allocator)
    {
        // Returns a fixed ceiling whatever allocator is passed.
        return 9223372036854775806ul;
    }

    internal static char* AllocateCharBuffer(std.cr* allocator, ulong _Count)
    {
        // Counts above the limit are sent to bur before the multiply. At the limit,
        // 9223372036854775807 × 2 = 18446744073709551614, which still fits in a ulong.
        if (_Count > 9223372036854775807ul)
        {
            bur();
        }
        // Each char takes two bytes. For example, 3000 chars is 6000 bytes and takes the byq
        // branch, while 100 chars is 200 bytes and takes @new.
        ulong size = _Count * 2ul;
        void* buffer;
        if (size >= 4096ul)
        {
            buffer = byq(size);
        }
        else if (size != 0ul)
        {
            buffer = @new(size);
        }
        else
        {
            // A zero count allocates nothing and returns null.
            buffer = null;
        }
        return (char*)buffer;
    }

    internal static std.ca* AllocateElementBuffer(std.cq* allocator, ulong _Count)
    {
        // At the limit, 576460752303423487 × 32 = 18446744073709551584, which fits in a ulong, so
        // the byte count below cannot wrap.
        if (_Count > 576460752303423487ul)
        {
            bur();
        }
        // Each element takes 32 bytes. For example, 128 elements is exactly 4096 bytes and goes to
        // byq, while 127 elements is 4064 bytes and goes to @new.
        ulong size = _Count * 32ul;
        void* buffer;
        if (size >= 4096ul)
        {
            buffer = byq(size);
        }
        else if (size != 0ul)
        {
            buffer = @new(size);
        }
        else
        {
            buffer = null;
        }
        return (std.ca*)buffer;
    }

    internal static char* FindLastChar(char* _String, char _C)
    {
        return dpy(_String, _C);
    }

    internal static int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        return CreateDirectoryW(lpPathName, lpSecurityAttributes);
    }

    internal static int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        return MessageBoxW(hWnd, lpText, lpCaption, uType);
    }

    internal static void ReleaseObject(CObject* obj)
    {
    }

    internal static AFX_MSGMAP* GetFolderTreeMessageMap(CFolderTreeCtrl1* tree)
    {
        return bzi();
    }

    internal static int GetFolderTreeItemState(CFolderTreeCtrl1* tree, _TREEITEM* hItem)
    {
        // Reads the item's state with every mask bit set, then keeps bits 12–13 and subtracts one.
        // For example, 0x2000 gives 2 − 1 = 1, 0x1000 gives 0, and a state with neither bit gives
        // −1.
        return (int)((dbo((CTreeCtrl*)tree, hItem, uint.MaxValue) >> 12) & 3) - 1;
    }

    internal static void SetFolderTreeItemState(CFolderTreeCtrl1* tree, _TREEITEM* hItem)
    {
        // Clears bit 0x2000 and sets 0x1000 while keeping all other bits, so
        // GetFolderTreeItemState reads 0 for this item afterwards.
        uint state = dbo((CTreeCtrl*)tree, hItem, uint.MaxValue) & 0xFFFFDFFFu | 0x1000u;
        // The recomputed state is written back through dab with mask argument 8 and an all-bits
        // state mask.
        dab((CTreeCtrl*)tree, hItem, 8u, null, 0, 0, state, uint.MaxValue, 0L);
    }

    internal static void OnFolderTreeNotify(CFolderTreeCtrl1* tree, tagNMHDR* pNMHDR, long* pResult)
    {
        *pResult = 0L;
    }

    internal static AFX_MSGMAP* GetCheckHeadMessageMap(CCheckHeadCtrl* header)
    {
        return cao();
    }

    internal static AFX_MSGMAP* GetCheckListMessageMap(CCheckListCtrl* list)
    {
        return cav();
    }

    internal static AFX_MSGMAP* GetColorStaticMessageMap(CColorStatic* label)
    {
        return cbd();
    }

    internal static AFX_MSGMAP* GetAppMessageMap(CEmailRecoveryApp* app)
    {
        return cbh();
    }

    internal static void DestroyApp(CEmailRecoveryApp* app)
    {
        dcg((CWinApp*)app);
    }

    internal static uint GetAppTimeout(CWinApp* app)
    {
        return 5000u;
    }

    internal static void* GetAppNullPointer(CWinApp* app)
    {
        return null;
    }

    internal static uint GetAppZero(CWinApp* app)
    {
        return 0u;
    }

    internal static AFX_MSGMAP* GetDialogMessageMap(CEmailRecoveryDlg* dialog)
    {
        return cdo();
    }

    internal static void OnDialogNotify(CEmailRecoveryDlg* dialog, tagNMHDR* pNMHDR, long* pResult)
    {
    }

    internal static int CloseItemFile(CEmailRecoveryDlg* dialog, item_file** item_file, long** error)
    {
        // Starts as success and becomes −1 only if libcfile_file_free fails; the heap block is
        // released and the caller's pointer cleared either way.
        int result = 1;
        // A null pointer-to-pointer fails at once, while a null file pointer is treated as already
        // closed and returns 1.
        if (item_file == null)
        {
            return -1;
        }
        item_file* file = *item_file;
        if (file != null)
        {
            if (libcfile_file_free((long*)file, error) != 1)
            {
                result = -1;
            }
            // The pointer is read again from *item_file, so the block handed to HeapFree is
            // whatever the caller's slot holds after the free call.
            file = *item_file;
            if (file != null)
            {
                // The block is returned to the process heap, so it must have been allocated from
                // that heap.
                HeapFree(GetProcessHeap(), 0u, file);
            }
            *item_file = null;
        }
        return result;
    }

    internal static int OpenItemFile(CEmailRecoveryDlg* dialog, char* path, ulong path_length, item_file** item_file, long** error)
    {
        if (item_file == null)
        {
            return -1;
        }
        // Opening goes ahead only if cee returns 1 and leaves a non-null file. The file's first
        // eight bytes are then passed as the handle to libcfile_file_open_wide with flag 2.
        if (cee(dialog, item_file, error) == 1)
        {
            item_file* file = *item_file;
            if (file != null && libcfile_file_open_wide(*(long*)file, path, 2, error) == 1)
            {
                return 1;
            }
        }
        // On any failure path, whatever cee created is closed with a null error pointer, so close
        // errors are not reported and only −1 is returned.
        if (*item_file != null)
        {
            CloseItemFile(dialog, item_file, null);
        }
        return -1;
    }

    internal static void OnDialogNotifyFirst(CEmailRecoveryDlg* dialog, tagNMHDR* pNMHDR, long* pResult)
    {
        *pResult = 0L;
    }

    internal static void OnDialogNotifySecond(CEmailRecoveryDlg* dialog, tagNMHDR* pNMHDR, long* pResult)
    {
        *pResult = 0L;
    }

    internal static void CloseStdioFile(CStdioFileEx* file)
    {
        ddd((CStdioFile*)file);
    }

    internal static void InitDialogState(CEmailRecoveryDlg* dialog)
    {
        ced(dialog);
    }

    internal static void ResetDialogState(CEmailRecoveryDlg* dialog)
    {
        cge(dialog);
    }

    internal static void ProcessTermination()
    {
        int processId = _getpid();
        // Opens the current process with access right 1 (PROCESS_TERMINATE) and ends it with exit
        // code 0. If OpenProcess returns null, the method returns normally and the process keeps
        // running.
        void* process = OpenProcess(1u, 0, (uint)processId);
        if (process != null)
        {
            TerminateProcess(process, 0u);
        }
    }

    internal static void ReleaseDialog(CEmailRecoveryDlg* dialog)
    {
    }

    internal static void ReleaseStdGbBuffer(std.gb* buffer)
    {
        chy(buffer);
    }

    internal static MessageInfoCollection GetMessageInfoCollection(ThreadContext* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        // Same handle pattern as the storage slot; the target is cast to MessageInfoCollection and
        // is null until Set is called.
        return (MessageInfoCollection)handle.Target;
    }

    internal static ThreadContext* SetMessageInfoCollection(ThreadContext* slot, MessageInfoCollection messages)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = messages;
        return slot;
    }

    internal static ThreadContext* AllocMessageInfoCollectionHandle(ThreadContext* slot)
    {
        *(long*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
        return slot;
    }

    internal static keyValidater GetKeyValidater(CursorState* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (keyValidater)handle.Target;
    }

    internal static CursorState* SetKeyValidater(CursorState* slot, keyValidater validater)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = validater;
        return slot;
    }

    internal static CursorState* AllocKeyValidaterHandle(CursorState* slot)
    {
        *(long*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
        return slot;
    }

    internal static MessageQueue* AllocStorageHandle(MessageQueue* slot)
    {
        *(long*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
        return slot;
    }

    internal static MapiMessage GetMapiMessage(TimerHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (MapiMessage)handle.Target;
    }

    internal static MapiMessage GetMapiMessageCopy(TimerHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (MapiMessage)handle.Target;
    }

    internal static TimerHandle* CopyMapiMessageHandle(TimerHandle* slot, TimerHandle* source)
    {
        // Reads the source slot's current target first, then makes it the target of this slot's
        // own handle; no new handle is allocated, so this slot must already be allocated.
        MapiMessage message = GetMapiMessageCopy(source);
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = message;
        return slot;
    }

    internal static TimerHandle* SetMapiMessage(TimerHandle* slot, MapiMessage message)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = message;
        return slot;
    }

    internal static TimerHandle* AllocMapiMessageHandle(TimerHandle* slot)
    {
        *(long*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
        return slot;
    }

    internal static LayoutInfo* SetMessageInfoHandle(LayoutInfo* slot, MessageInfo message)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = message;
        return slot;
    }

    internal static void FreeMessageInfoHandle(LayoutInfo* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    internal static LayoutInfo* AllocMessageInfoHandle(LayoutInfo* slot)
    {
        *(long*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
        return slot;
    }

    internal static FolderInfo GetFolderInfo(EventHandle* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (FolderInfo)handle.Target;
    }

    internal static void FreeIfNotFixedBuffer(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        // Only a buffer that differs from the fixed buffer is released through free; the fixed
        // buffer itself is never freed here.
        if (pBuff != pszFixedBuffer)
        {
            free(pBuff);
        }
    }

    internal static ulong GetMaxBzCount(std.bz* allocator)
    {
        // Returns a fixed ceiling whatever allocator is passed.
        return 9223372036854775807ul;
    }

    internal static std.bz* AllocateBzBuffer(std.gf* allocator, ulong _Count)
    {
        // Same guard and 32-byte element size as AllocateElementBuffer; for example, 200 elements
        // is 6400 bytes and goes to byq.
        if (_Count > 576460752303423487ul)
        {
            bur();
        }
        ulong size = _Count * 32ul;
        void* buffer;
        if (size >= 4096ul)
        {
            buffer = byq(size);
        }
        else if (size != 0ul)
        {
            buffer = @new(size);
        }
        else
        {
            buffer = null;
        }
        return (std.bz*)buffer;
    }

    internal static void ThrowLastWin32Error()
    {
        uint error = GetLastError();
        uint hr;
        // Zero, and codes that are negative as a signed int, pass through unchanged. A positive
        // Win32 code keeps its low 16 bits under facility prefix 0x80070000, so error 5 becomes
        // 0x80070005.
        if ((int)error <= 0)
        {
            hr = error;
        }
        else
        {
            hr = error & 0xFFFFu | 0x80070000u;
        }
        // For example, error 14 maps to 0x8007000E, which ThrowOleError turns into a memory
        // exception.
        ThrowOleError((int)hr);
    }

    internal static int LoadMenuResource(CMenu* menu, uint nIDResource)
    {
        // The ID is cut to 16 bits and used both to find the resource module for type 4 (RT_MENU)
        // and as the integer resource name passed to LoadMenuW.
        long resourceId = (ushort)nIDResource;
        return dbl(menu, LoadMenuW(AfxFindResourceHandle(resourceId, 4L), resourceId));
    }

    internal static int DeleteFile(char* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }

    internal static void OnWndCommand(CWnd* wnd, uint nID, long lParam)
    {
        dbx(wnd);
    }

    internal static void ThrowOleError(int hr)
    {
        // 0x8007000E (E_OUTOFMEMORY) goes to AfxThrowMemoryException; any other code reaches
        // AfxThrowOleException.
        if (hr == unchecked((int)0x8007000E))
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static AFX_MSGMAP* GetToolBarMessageMap(CToolBar24* toolBar)
    {
        return cjn();
    }

    internal static CRuntimeClass* GetToolBarRuntimeClass()
    {
        return deq();
    }

    internal static CRuntimeClass* GetExportAttachmentRuntimeClass()
    {
        return czt();
    }

    internal static AFX_MSGMAP* GetExportAttachmentMessageMap(CExportListAttachment* dialog)
    {
        return cke();
    }

    internal static int InitExportAttachmentDialog(CExportListAttachment* dialog)
    {
        czp((CDialog*)dialog);
        // Runs czp on the dialog, then records the dialog in the static field, and always reports
        // 1.
        ExportListAttachmentdialog = dialog;
        return 1;
    }

    internal static uint ExportAttachmentThreadProc(void* pArg)
    {
        // Records the argument in the static field before ckh runs on it, and returns 1 whatever
        // happens in ckh.
        ExportListAttachmentdialog = (CExportListAttachment*)pArg;
        ckh((CExportListAttachment*)pArg);
        return 1u;
    }

    internal static void ReleaseSplitter3Buffer(Splitter3* splitter)
    {
        chy((std.gb*)splitter);
    }

    internal static int CopyFile(char* lpExistingFileName, char* lpNewFileName, int bFailIfExists)
    {
        return CopyFileW(lpExistingFileName, lpNewFileName, bFailIfExists);
    }

    internal static void ClearVariant(COleVariant* variant)
    {
        VariantClear((tagVARIANT*)variant);
    }

    internal static CRuntimeClass* GetExportItemsRuntimeClass()
    {
        return czt();
    }

    internal static AFX_MSGMAP* GetExportItemsMessageMap(CExportListItems* dialog)
    {
        return cll();
    }

    internal static uint ExportListThreadProc(void* pArg)
    {
        ExportListDlg = (CExportListItems*)pArg;
        // These seven control IDs go through czn and dam with 0 before clw runs and with 1 after
        // it. If clw throws, the second loop does not run.
        int[] controlIds = { 1018, 1019, 1020, 1022, 1025, 1069, 1062 };
        foreach (int controlId in controlIds)
        {
            dam(czn((CWnd*)ExportListDlg, controlId), 0);
        }
        clw(ExportListDlg);
        foreach (int controlId in controlIds)
        {
            dam(czn((CWnd*)ExportListDlg, controlId), 1);
        }
        return 1u;
    }

    internal static void InitExportItems(CExportListItems* dialog)
    {
    }

    internal static void ResetExportItems(CExportListItems* dialog)
    {
    }

    internal static CRuntimeClass* GetFindFilesRuntimeClass()
    {
        return czt();
    }

    internal static AFX_MSGMAP* GetFindFilesMessageMap(CFindFiles* dialog)
    {
        return cnq();
    }

    internal static CRuntimeClass* GetMessageSaveRuntimeClass()
    {
        return czt();
    }

    internal static AFX_MSGMAP* GetMessageSaveMessageMap(CMessageSaveData* dialog)
    {
        return cpn();
    }

    internal static uint MessageThreadProc(void* pArg)
    {
        // Stores the dialog in the static field, runs cpv on it, and returns 1.
        MessagemyPtr = (CMessageSaveData*)pArg;
        cpv((CMessageSaveData*)pArg);
        return 1u;
    }

    internal static void InitMessageSave(CMessageSaveData* dialog)
    {
    }

    internal static void ResetMessageSave(CMessageSaveData* dialog)
    {
    }

    internal static void OnMessageSaveNotify(CMessageSaveData* dialog, tagNMHDR* pNMHDR, long* pResult)
    {
        *pResult = 0L;
    }

    internal static void ReleaseMessageSave(CMessageSaveData* dialog)
    {
    }

    internal static AFX_MSGMAP* GetToolTipMessageMap(COXToolTipCtrl* toolTip)
    {
        return crf();
    }

    internal static int GetToolTipHitTest(COXToolTipCtrl* toolTip, CWnd* pDesktopWnd, uint nHitTest, uint message)
    {
        // Returns 3 for every hit-test query, whatever the window, hit code or message.
        return 3;
    }

    internal static void OnWndContextPoint(CWnd* wnd, uint nFlags, CPoint point)
    {
        dbx(wnd);
    }

    internal static CRuntimeClass* GetSaveOfficeRuntimeClass()
    {
        return czt();
    }

    internal static AFX_MSGMAP* GetSaveOfficeMessageMap(CSaveOffice265* dialog)
    {
        return ctv();
    }

    internal static uint MessageOffice365ThreadProc(void* pArg)
    {
        // Stores the argument in the static field bno before cua runs on it.
        bno = (CSaveOffice265*)pArg;
        cua((CSaveOffice265*)pArg);
        return 1u;
    }

    internal static void OnSaveOfficeNotify(CSaveOffice265* dialog, tagNMHDR* pNMHDR, long* pResult)
    {
        *pResult = 0L;
    }

    internal static MailsStore GetMailsStore(SocketAddress* slot)
    {
        // Same handle pattern; the target is cast to MailsStore and is null until SetMailsStore is
        // called.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        return (MailsStore)handle.Target;
    }

    internal static SocketAddress* SetMailsStore(SocketAddress* slot, MailsStore store)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Target = store;
        return slot;
    }

    internal static void FreeMailsStoreHandle(SocketAddress* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(long*)slot));
        handle.Free();
        *(long*)slot = 0L;
    }

    internal static SocketAddress* AllocMailsStoreHandle(SocketAddress* slot)
    {
        *(long*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt64();
        return slot;
    }

    internal static AFX_MSGMAP* GetSplitterMessageMap(CSplitterControl* splitter)
    {
        return cve();
    }

    internal static void OnSplitterSize(CSplitterControl* splitter, uint nType, int cx, int cy)
    {
    }

    internal static char* ReadStdioLine(CStdioFileEx* file, char* lpsz, uint nMax)
    {
        return dhd((CStdioFile*)file, lpsz, nMax);
    }

    internal static CRuntimeClass* GetStdioFileRuntimeClass()
    {
        return dhf();
    }

    internal static AFX_MSGMAP* GetTransparentMessageMap(CTransparentStatic* label)
    {
        return cxh();
    }

    internal static HBRUSH__* OnTransparentCtlColor(CTransparentStatic* label, CDC* pDC, uint nCtlColor)
    {
        ddr(pDC, 1);
        // Stock object 5 is NULL_BRUSH, so the brush returned for the control's background paints
        // nothing.
        return (HBRUSH__*)GetStockObject(5);
    }
}
