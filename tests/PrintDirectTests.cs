/*
 * Tests PrintDirect using a fresh temporary directory as the printer name. Each test opens it,
 * starts a document and page, writes, ends and closes, then checks the resulting file, which is
 * named after pDocName in the directory or placed at pOutputFile.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using SELDAREX;
using Xunit;

public class PrintDirectTests
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// The open must succeed, and the returned handle, with a document and page started, must go to
    /// EndDoc.
    /// </summary>
    IntPtr StartDoc(DOCINFO doc)
    {
        IntPtr printer = IntPtr.Zero;
        Assert.NotEqual(0, PrintDirect.OpenPrinter(folder, ref printer, 0));
        PrintDirect.StartDocPrinter(printer, 1, ref doc);
        PrintDirect.StartPagePrinter(printer);
        return printer;
    }

    /// <summary>
    /// Closes in reverse order of StartDoc: page, document, then handle.
    /// </summary>
    static void EndDoc(IntPtr printer)
    {
        PrintDirect.EndPagePrinter(printer);
        PrintDirect.EndDocPrinter(printer);
        PrintDirect.ClosePrinter(printer);
    }

    [Fact]
    public void PrintsText()
    {
        IntPtr printer = StartDoc(new DOCINFO { pDocName = "label" });
        int written = 0;
        // Both writes share one written variable, and the file is expected to hold their bytes
        // joined in order.
        foreach (var text in new[] { "^XA", "Café^XZ" })
            PrintDirect.WritePrinter(printer, text, Encoding.UTF8.GetByteCount(text), ref written);
        EndDoc(printer);
        Assert.Equal(Encoding.UTF8.GetBytes("^XACafé^XZ"), File.ReadAllBytes(Path.Combine(folder, "label")));
    }

    [Fact]
    public void PrintsBytesFromUnmanagedMemory()
    {
        var output = Path.Combine(folder, "out.bin");
        IntPtr printer = StartDoc(new DOCINFO { pOutputFile = output });
        // The 0x00 sits mid-buffer, so the final comparison also checks that the output isn't cut
        // short at a zero.
        byte[] bytes = { 0x1B, 0x40, 0x00, 0x41 };
        IntPtr memory = Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, memory, bytes.Length);
        Assert.True(PrintDirect.WritePrinter(printer, memory, bytes.Length, out int written));
        Assert.Equal(bytes.Length, written);
        EndDoc(printer);
        Assert.Equal(bytes, File.ReadAllBytes(output));
    }

    [Fact]
    public void FailuresAreReported()
    {
        IntPtr printer = IntPtr.Zero;
        Assert.Equal(0, PrintDirect.OpenPrinter("/no/such/printer", ref printer, 0));
        PrintDirect.OpenPrinter(folder, ref printer, 0);
        // A null buffer must fail and set the last Win32 error checked below.
        Assert.False(PrintDirect.WritePrinter(printer, IntPtr.Zero, 0, out _));
        Assert.Equal(6, Marshal.GetLastWin32Error());
        PrintDirect.ClosePrinter(printer);
    }
}
