// libcfile, the C file library, handed on to the real one: Debian's libbfio1 exports it. That build
// has no wide-character open, so libcfile_file_open_wide passes the path on as UTF-8.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [DllImport("libbfio.so.1")]
    internal static extern int libcfile_file_initialize(long* file, long** error);

    [DllImport("libbfio.so.1")]
    internal static extern int libcfile_file_free(long* file, long** error);

    // Access flag 1 reads; flag 2 writes, creating the file.
    [DllImport("libbfio.so.1")]
    private static extern int libcfile_file_open(long file, [MarshalAs(UnmanagedType.LPUTF8Str)] string filename, int access_flags, long** error);

    internal static int libcfile_file_open_wide(long file, char* filename, int access_flags, long** error)
    {
        return libcfile_file_open(file, new string(filename), access_flags, error);
    }
}
