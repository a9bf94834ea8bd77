// Stand-in for the game engine's globals and C runtime (not rebuilt here). The engine entries keep
// what they are handed, in order, in calls; bui, buk and buj do real file I/O as the C runtime's
// _open, _write and _close do. azv, the engine's hidden title, is left empty: it is not decoded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

internal static class Module1
{
    public static readonly char[] azv = new char[0];
    /// <summary>Set once the engine has finished; the end message window closes then.</summary>
    public static volatile bool bad;
    public static readonly List<string> calls = new List<string>();

    static readonly Dictionary<int, FileStream> files = new Dictionary<int, FileStream>();
    static int nextFd = 3;

    public static void bvx() => calls.Add("bvx");
    public static void bwh() => calls.Add("bwh");
    public static void bvz(int width, int height) => calls.Add("bvz " + width + " " + height);
    public static void CashSave() => calls.Add("CashSave");
    public static void EventResourceExport() => calls.Add("EventResourceExport");
    public static void SoundDataIntegrate() => calls.Add("SoundDataIntegrate");
    public static void FolderVerify() => calls.Add("FolderVerify");
    public static void SoundLoadOff(bool off) => calls.Add("SoundLoadOff " + off);

    /// <summary>
    /// _open: access in the low two bits (0 read, 1 write, 2 both), 0x100 create, 0x200 truncate;
    /// 0x8000 (binary) changes nothing here. Returns -1 when the file cannot be opened.
    /// </summary>
    public static unsafe int bui(sbyte* path, int flags, int mode)
    {
        FileAccess access = (flags & 3) == 0 ? FileAccess.Read : (flags & 3) == 1 ? FileAccess.Write : FileAccess.ReadWrite;
        FileMode fileMode = (flags & 0x100) != 0 ? ((flags & 0x200) != 0 ? FileMode.Create : FileMode.OpenOrCreate)
                                                 : ((flags & 0x200) != 0 ? FileMode.Truncate : FileMode.Open);
        try
        {
            files[nextFd] = new FileStream(new string(path), fileMode, access);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
        {
            return -1;
        }
        return nextFd++;
    }

    /// <summary>_write: returns the count written, or -1 for a descriptor that is not open.</summary>
    public static unsafe int buk(int fd, byte* buff, int size)
    {
        if (!files.TryGetValue(fd, out FileStream file)) return -1;
        byte[] data = new byte[size];
        Marshal.Copy((IntPtr)buff, data, 0, size);
        file.Write(data, 0, size);
        return size;
    }

    /// <summary>_close: 0, or -1 for a descriptor that is not open.</summary>
    public static int buj(int fd)
    {
        if (!files.TryGetValue(fd, out FileStream file)) return -1;
        file.Close();
        files.Remove(fd);
        return 0;
    }
}
