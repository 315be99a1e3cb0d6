/*
 * Sends the arguments after the first, joined by spaces, as one raw one-page document to the
 * printer named by the first argument, and exits with 1 if that printer can't be opened.
 */
#:project ../src/PrintDirect.csproj
using System.Text;
using SELDAREX;

IntPtr printer = IntPtr.Zero;
if (PrintDirect.OpenPrinter(args[0], ref printer, 0) == 0)
{
    Console.Error.WriteLine($"Printer {args[0]} can't be opened");
    return 1;
}
var text = string.Join(' ', args[1..]);
var doc = new DOCINFO { pDocName = "Print", pDataType = "RAW" };
PrintDirect.StartDocPrinter(printer, 1, ref doc);
PrintDirect.StartPagePrinter(printer);
int written = 0;
// The length is the text's byte count in Encoding.Default, not its character count.
PrintDirect.WritePrinter(printer, text, Encoding.Default.GetByteCount(text), ref written);
PrintDirect.EndPagePrinter(printer);
PrintDirect.EndDocPrinter(printer);
PrintDirect.ClosePrinter(printer);
Console.WriteLine($"{written} bytes written");
return 0;
