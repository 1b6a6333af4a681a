/*
 * Checks that RedeyeRemover.Dispose clears its handle fields. Reflection sets a nonzero handle and
 * a size of 8 in the private fields, and after Dispose the handle reads null and the size 0.
 */
using System;
using System.Reflection;
using RedeyeDetection;
using Xunit;

public class RedeyeRemoverTests
{
    [Fact]
    public void DisposeReleasesTheHandle()
    {
        RedeyeRemover remover = new RedeyeRemover();
        FieldInfo handle = typeof(RedeyeRemover).GetField("m_peltaviaHandle", BindingFlags.NonPublic | BindingFlags.Instance);
        FieldInfo size = typeof(RedeyeRemover).GetField("m_hPeltaviaSize", BindingFlags.NonPublic | BindingFlags.Instance);
        handle.SetValue(remover, new IntPtr(1));
        size.SetValue(remover, 8);

        remover.Dispose();

        Assert.Null(handle.GetValue(remover));
        Assert.Equal(0, size.GetValue(remover));
    }
}
