/*
 * Exposes a read-only speed range to COM clients through IDispatch: minimum, maximum and an
 * integer unit code.
 */
using System;
using System.Runtime.InteropServices;

namespace SelectLib.Code.Abstract
{
    [ComVisible(true)]
    [Guid("93082640-E21E-4F72-9A36-0AA21909F4DF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISpeedRangeData
    {
        double Min { get; }
        double Max { get; }
        int Unit { get; }
    }



}
