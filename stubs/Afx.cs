// Stand-in for the Windows host that this program runs on: MFC, Win32, COM and the C and C++
// runtimes. It holds only the types and functions the program calls, each doing here what it
// does there as far as the program can see; with no window system, window calls keep their state
// in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

internal struct CRuntimeClass { }
internal struct AFX_MSGMAP { }
internal struct CObject { }
internal struct CWnd
{
    internal int m_bEnabled;
}
internal struct CDialog { }
internal struct CWinApp { }
internal struct CDataExchange { }
internal struct CDumpContext { }
internal struct CArchive { }
internal struct CMenu
{
    internal unsafe HMENU__* m_hMenu;
}
internal struct CDC
{
    internal int m_nBkMode;
}
internal struct CPoint { }
internal struct CTreeCtrl { }
internal struct CStdioFile
{
    // GCHandle of the TextReader over the open file.
    internal IntPtr m_pReader;
}
internal struct tagVARIANT
{
    internal ushort vt;
}
internal struct COleVariant
{
    internal tagVARIANT m_variant;
}
internal struct HWND__ { }
internal struct HBRUSH__ { }
internal struct HMENU__ { }
internal struct HINSTANCE__ { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _TREEITEM { }
internal struct tagNMHDR { }

internal class CMemoryException : Exception { }

internal class COleException : Exception
{
    internal int m_sc;
}

namespace ATL
{
    internal unsafe struct bf
    {
        internal char* m_pszData;
    }
    internal struct ModuleInfo { }
}

namespace std
{
    internal struct ca { }
    internal struct bz { }
    internal struct cd { }
    internal struct cq { }
    internal struct cr { }
    internal struct gb { }
    internal struct gf { }
    internal struct LocaleFacet { }
    internal struct StreamBuffer { }
    internal struct cn
    {
        internal struct _Bxty { }
    }
    internal struct UnionBlock
    {
        internal struct _Bxty { }
    }
}

internal unsafe partial class Module1
{
    [ThreadStatic]
    private static uint lastError;
    private static readonly Dictionary<(IntPtr, IntPtr), uint> treeItemStates = new();
    private static readonly Dictionary<(IntPtr, int), IntPtr> childWindows = new();
    // One runtime class each for CDialog, CToolBar and CStdioFile.
    private static readonly CRuntimeClass* runtimeClasses = (CRuntimeClass*)NativeMemory.AllocZeroed(3, (nuint)sizeof(CRuntimeClass));

    internal static void* @new(ulong size)
    {
        return NativeMemory.Alloc((nuint)size);
    }

    internal static void delete(void* p)
    {
        NativeMemory.Free(p);
    }

    internal static void free(void* p)
    {
        NativeMemory.Free(p);
    }

    internal static void* byq(ulong size)
    {
        return NativeMemory.Alloc((nuint)size);
    }

    internal static void bur()
    {
        throw new OutOfMemoryException("array too long");
    }

    internal static void* GetProcessHeap()
    {
        // The one process heap; any non-null handle stands for it.
        return (void*)1;
    }

    internal static void* HeapAlloc(void* hHeap, uint dwFlags, ulong dwBytes)
    {
        // Flag 8 is HEAP_ZERO_MEMORY.
        return (dwFlags & 8u) != 0 ? NativeMemory.AllocZeroed((nuint)dwBytes) : NativeMemory.Alloc((nuint)dwBytes);
    }

    internal static int HeapFree(void* hHeap, uint dwFlags, void* lpMem)
    {
        NativeMemory.Free(lpMem);
        return 1;
    }

    internal static uint GetLastError()
    {
        return lastError;
    }

    private static int FailWith(uint error)
    {
        lastError = error;
        return 0;
    }

    // Win32 error codes: 2 file not found, 3 path not found, 80 file exists, 183 already exists.
    internal static int CreateDirectoryW(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        string path = Path.GetFullPath(new string(lpPathName));
        if (Directory.Exists(path) || File.Exists(path))
        {
            return FailWith(183u);
        }
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            return FailWith(3u);
        }
        Directory.CreateDirectory(path);
        return 1;
    }

    internal static int CopyFileW(char* lpExistingFileName, char* lpNewFileName, int bFailIfExists)
    {
        string source = new string(lpExistingFileName);
        string target = Path.GetFullPath(new string(lpNewFileName));
        if (!File.Exists(source))
        {
            return FailWith(2u);
        }
        if (bFailIfExists != 0 && File.Exists(target))
        {
            return FailWith(80u);
        }
        if (!Directory.Exists(Path.GetDirectoryName(target)))
        {
            return FailWith(3u);
        }
        File.Copy(source, target, true);
        return 1;
    }

    internal static int DeleteFileW(char* lpFileName)
    {
        string path = Path.GetFullPath(new string(lpFileName));
        if (!File.Exists(path))
        {
            return FailWith(Directory.Exists(Path.GetDirectoryName(path)) ? 2u : 3u);
        }
        File.Delete(path);
        return 1;
    }

    internal static void AfxThrowMemoryException()
    {
        throw new CMemoryException();
    }

    internal static void AfxThrowOleException(int sc)
    {
        throw new COleException { m_sc = sc };
    }

    internal static int _getpid()
    {
        return Environment.ProcessId;
    }

    /// <summary>
    /// Another process id gives null here without setting the last error, whereas Win32 opens that
    /// process when access allows.
    /// </summary>
    internal static void* OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcessId)
    {
        // Only this process can be opened here; -1 is its pseudo-handle.
        return dwProcessId == Environment.ProcessId ? (void*)-1 : null;
    }

    /// <summary>
    /// Ends this process whatever handle is passed, unlike Win32, which ends the process the handle
    /// names.
    /// </summary>
    internal static int TerminateProcess(void* hProcess, uint uExitCode)
    {
        Environment.Exit((int)uExitCode);
        return 1;
    }

    internal static int czw(ATL.bf* str, char* psz)
    {
        return string.CompareOrdinal(new string(str->m_pszData), new string(psz));
    }

    internal static char* dpy(char* _String, char _C)
    {
        char* last = null;
        for (char* p = _String; ; p++)
        {
            if (*p == _C)
            {
                last = p;
            }
            if (*p == '\0')
            {
                return last;
            }
        }
    }

    internal static uint dbo(CTreeCtrl* tree, _TREEITEM* hItem, uint nStateMask)
    {
        return treeItemStates.GetValueOrDefault(((IntPtr)tree, (IntPtr)hItem)) & nStateMask;
    }

    internal static int dab(CTreeCtrl* tree, _TREEITEM* hItem, uint nMask, char* lpszItem, int nImage, int nSelectedImage, uint nState, uint nStateMask, long lParam)
    {
        // Mask 8 is TVIF_STATE: only then is the state taken.
        if ((nMask & 8u) != 0)
        {
            treeItemStates[((IntPtr)tree, (IntPtr)hItem)] = dbo(tree, hItem, ~nStateMask) | (nState & nStateMask);
        }
        return 1;
    }

    internal static CWnd* czn(CWnd* parent, int nID)
    {
        if (!childWindows.TryGetValue(((IntPtr)parent, nID), out IntPtr child))
        {
            child = (IntPtr)NativeMemory.AllocZeroed((nuint)sizeof(CWnd));
            // A dialog's controls start enabled.
            ((CWnd*)child)->m_bEnabled = 1;
            childWindows[((IntPtr)parent, nID)] = child;
        }
        return (CWnd*)child;
    }

    internal static int dam(CWnd* wnd, int bEnable)
    {
        int wasDisabled = wnd->m_bEnabled == 0 ? 1 : 0;
        wnd->m_bEnabled = bEnable != 0 ? 1 : 0;
        return wasDisabled;
    }

    internal static int ddr(CDC* dc, int nBkMode)
    {
        int previous = dc->m_nBkMode;
        dc->m_nBkMode = nBkMode;
        return previous;
    }

    internal static void* GetStockObject(int i)
    {
        // Stock objects are numbered from 0; the handle is the index plus one, so none is null.
        return (void*)(i + 1);
    }

    internal static HINSTANCE__* AfxFindResourceHandle(long lpszName, long lpszType)
    {
        // The program's one module holds every resource; any non-null handle stands for it.
        return (HINSTANCE__*)1;
    }

    internal static HMENU__* LoadMenuW(HINSTANCE__* hInstance, long lpMenuName)
    {
        // The resource id stands for its menu.
        return (HMENU__*)lpMenuName;
    }

    internal static int dbl(CMenu* menu, HMENU__* hMenu)
    {
        menu->m_hMenu = hMenu;
        return 1;
    }

    /// <summary>
    /// Only resets vt to VT_EMPTY; the COM call also frees what the variant holds, such as a BSTR
    /// or an interface.
    /// </summary>
    internal static int VariantClear(tagVARIANT* pvarg)
    {
        pvarg->vt = 0;
        return 0;
    }

    internal static CRuntimeClass* czt()
    {
        return runtimeClasses;
    }

    internal static CRuntimeClass* deq()
    {
        return runtimeClasses + 1;
    }

    internal static CRuntimeClass* dhf()
    {
        return runtimeClasses + 2;
    }

    internal static char* dhd(CStdioFile* file, char* lpsz, uint nMax)
    {
        // ReadLine drops the newline and consumes the whole line, so a line longer than nMax - 1
        // loses its rest, whereas MFC's ReadString keeps the newline and leaves the rest for the
        // next call.
        string line = ((TextReader)GCHandle.FromIntPtr(file->m_pReader).Target).ReadLine();
        if (line == null)
        {
            return null;
        }
        int length = Math.Min(line.Length, (int)nMax - 1);
        line.AsSpan(0, length).CopyTo(new Span<char>(lpsz, length));
        lpsz[length] = '\0';
        return lpsz;
    }

    internal static void ddd(CStdioFile* file)
    {
        GCHandle reader = GCHandle.FromIntPtr(file->m_pReader);
        ((TextReader)reader.Target).Dispose();
        reader.Free();
        file->m_pReader = IntPtr.Zero;
    }

    /// <summary>
    /// Writes to the console and always answers IDOK, whatever buttons uType asks for; the Win32
    /// box returns the user's choice.
    /// </summary>
    internal static int MessageBoxW(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        Console.WriteLine(new string(lpCaption) + ": " + new string(lpText));
        // IDOK
        return 1;
    }

    internal static void daz(CWnd* wnd)
    {
    }

    internal static void dcg(CWinApp* app)
    {
    }

    internal static void bxl(std.cd* buffer)
    {
    }

    internal static void chy(std.gb* buffer)
    {
    }

    internal static int dbx(CWnd* wnd)
    {
        return 0;
    }

    internal static int czp(CDialog* dialog)
    {
        return 1;
    }

    internal static int bub(CDialog* dialog, ulong lpszTemplateName, CWnd* pParentWnd)
    {
        return 1;
    }
}
