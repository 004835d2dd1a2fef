/*
 * Checks that SWIGTYPE_p_time_t hands its pointer to a native libc call and gives a zero handle
 * for null.
 */
using System;
using System.Runtime.InteropServices;
using Unity.Services.Bellelia;
using Xunit;

public class WrapperTests
{
    [DllImport("libc.so.6")]
    private static extern long time(HandleRef timer);

    [Fact]
    public void TimePointerReachesTheNativeCall()
    {
        var memory = Marshal.AllocHGlobal(8);
        try
        {
            long now = time(SWIGTYPE_p_time_t.getCPtr(new SWIGTYPE_p_time_t(memory, false)));
            // time returns the value it stores through the pointer, so a match shows the pointer
            // arrived.
            Assert.Equal(now, Marshal.ReadInt64(memory));
            Assert.Equal(IntPtr.Zero, SWIGTYPE_p_time_t.getCPtr(null).Handle);
        }
        finally
        {
            Marshal.FreeHGlobal(memory);
        }
    }
}
