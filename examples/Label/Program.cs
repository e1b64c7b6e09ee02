using System;
using MelteVan;

// Prints a label to the file given as the argument: a frame, a text and a Code 128 barcode
// with its human-readable line.
string path = args.Length > 0 ? args[0] : "label.out";

using Drawing label = new Drawing();
Drawing.Rectangle frame = new Drawing.Rectangle(10, 10, label.Width - 20, 400, 4);
Drawing.Text title = new Drawing.Text(40, 100, "Univers", "MelteVan shipping label");
Drawing.Barcode barcode = new Drawing.Barcode(40, 300, "CODE128", "0123456789");
barcode.Text.Enabled = true;
barcode.Text.FontName = "Univers";

label.AddObject(frame);
label.AddObject(title);
label.AddObject(barcode);
label.Export(path);

foreach (Drawing.Base item in label.DrawingObjects)
{
    Console.WriteLine("{0}: {1} x {2}", item.GetType().Name, item.GetRenderedWidth(), item.GetRenderedHeight());
}
Console.WriteLine("Label written to {0}", path);
