/*
 * An empty public base class that VallelixSubOutputPDF derives from.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace ElroNex
{
    public class VallelixSuperOutput
    {
    }
}
