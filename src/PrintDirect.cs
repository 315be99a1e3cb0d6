/*
 * Declares the Windows spooler (winspool.drv) functions and the DOCINFO structure used to send
 * data straight to a printer. The spooler expects calls in this order: OpenPrinter,
 * StartDocPrinter, StartPagePrinter, one or more WritePrinter, EndPagePrinter, EndDocPrinter,
 * ClosePrinter.
 */
using System;
using System.Runtime.InteropServices;

namespace SELDAREX
{
    public class PrintDirect
    {
        /// <summary>
        /// The printer handle comes back through phPrinter; a nonzero return means success.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "OpenPrinter", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenPrinter(string pPrinterName, ref IntPtr phPrinter, int pDefault);

        /// <summary>
        /// With Level 1, the spooler reads pDocInfo as a DOC_INFO_1 record.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "StartDocPrinter", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int StartDocPrinter(IntPtr hPrinter, Int32 Level, ref DOCINFO pDocInfo);

        [DllImport("winspool.drv", EntryPoint = "StartPagePrinter", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern long StartPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// CharSet.Ansi turns the string into one byte per character, so buf is a byte count;
        /// pcWritten receives the bytes actually accepted.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "WritePrinter", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int WritePrinter(IntPtr hPrinter, String data, int buf, ref int pcWritten);

        [DllImport("winspool.drv", EntryPoint = "EndPagePrinter", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern long EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "EndDocPrinter", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern long ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// This overload writes an unmanaged byte buffer; SetLastError lets
        /// Marshal.GetLastWin32Error explain a false return.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 pcWritten);
    }

    /// <summary>
    /// The field order must match DOC_INFO_1: document name, output file, then datatype.
    /// </summary>
    public struct DOCINFO
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pDocName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pOutputFile;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pDataType;
    }
}
