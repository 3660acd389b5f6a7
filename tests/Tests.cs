/*
 * Runs the built example as a separate dotnet process with one model part named Body, writes input
 * lines to it and checks its printed output for expected sequences.
 */
using System;
using System.Diagnostics;
using Xunit;

public class Tests
{
    static string Run(string lines)
    {
        // The argument Body makes LoadModel build a Target with a single child named Body.
        Process example = Process.Start(new ProcessStartInfo("dotnet", $"\"{AppContext.BaseDirectory}Example.dll\" Body")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        });
        example.StandardInput.Write(lines);
        // Closing standard input ends the example's read loop, so the process exits and ReadToEnd
        // returns.
        example.StandardInput.Close();
        return example.StandardOutput.ReadToEnd();
    }

    [Fact]
    public void StartHidesTogglesAndQuitEnds()
    {
        string output = Run("QuitButton\nSpace\n");
        Assert.Contains("ColliderToggle hidden\nQuitButton-->", output);
        Assert.EndsWith("model exit\n", output);
    }

    [Fact]
    public void WireframeOnAndBack()
    {
        Assert.EndsWith("Body: Wireframe, Wireframe\nBody: Body, Body\n", Run("Space\nWireframeToggle\n"));
    }

    [Fact]
    public void CollidersShownAndReplacedOnLoad()
    {
        string output = Run("F\nload Hull\n");
        Assert.Contains("Cube shown\nTarget destroyed", output);
        Assert.Contains("Cube destroyed\nCube: Collider\nCube shown\n", output);
    }

    [Fact]
    public void AxisAndLightHide()
    {
        Assert.EndsWith("Pivot hidden\nDirectional Light hidden\n", Run("AxisToggle\nLightToggle\n"));
    }
}
