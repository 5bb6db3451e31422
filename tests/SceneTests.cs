/*
 * Checks scene behaviour read through the show command: where the head faces, how the wheel
 * answers arrow keys, that the mesh saver keeps its filter, and that the WebGL plugin defines
 * exactly the functions C# imports. The last test also calls the native dialog off WebGL, where it
 * is expected to give back the default text and report no overlay.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Xunit;

public class SceneTests
{
    [Fact]
    public void HeadFacesTheFocus()
    {
        using (Play play = new Play())
        {
            string head = play.Do("show Female/mixamorig:Hips/mixamorig:Spine/mixamorig:Spine1/mixamorig:Spine2/mixamorig:Neck/mixamorig:Head");
            Assert.Contains("forward=(0, 0.625, 0.781)", head);
        }
    }

    [Fact]
    public void ArrowKeysSpinTheWheelAndTheMotionIsClamped()
    {
        using (Play play = new Play())
        {
            // After UpArrow the wheel spins with negative angular velocity and motion 0.25; a
            // longer DownArrow press ends at -0.25, which the test name calls the clamp.
            play.Do("key UpArrow 1");
            string wheel = play.Do("show Wheel");
            Assert.Contains("angularVelocity=(-", wheel);
            Assert.Contains("_MotionAmount=0.25)", wheel);
            play.Do("key DownArrow 2");
            Assert.Contains("_MotionAmount=-0.25)", play.Do("show Wheel"));
        }
    }

    [Fact]
    public void SaveMeshKeepsItsFilter()
    {
        using (Play play = new Play())
        {
            Assert.Contains("meshFilter=Mesh (MeshFilter)", play.Do("show Mesh"));
        }
    }

    [Fact]
    public void WebGLPluginHoldsTheImportedFunctions()
    {
        string jslib = File.ReadAllText(Path.Combine(Play.Root, "src", "Plugins", "WebGLFunctions.jslib"));
        // Names written before ": function" in the jslib are the defined functions, sorted to
        // compare with the imports.
        string[] defined = Regex.Matches(jslib, @"(\w+)\s*:\s*function").Select(m => m.Groups[1].Value).OrderBy(n => n).ToArray();
        // Only static non-public methods whose DllImport library is __Internal count as imports.
        string[] imported = typeof(WebGLFunctions).GetMethods(BindingFlags.NonPublic | BindingFlags.Static)
            .Where(m => m.GetCustomAttribute<DllImportAttribute>()?.Value == "__Internal").Select(m => m.Name).OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "CloseWebPage", "OpenURL" }, imported);
        Assert.Equal(imported, defined);
        Assert.Equal("typed", WebNativeDialog.OpenNativeStringDialog("title", "typed"));
        Assert.False(WebNativeDialog.IsOverlayDialogActive() || WebNativeDialog.IsOverlayDialogCanceled());
        Assert.Equal("", WebNativeDialog.GetOverlayDialogValue());
    }
}
