/*
 * Drives the scene from src/Program.cs frame by frame with scripted key lines and checks that
 * given texts appear in the captured console output, the final state line or the quit flag. Each
 * case reloads the scene, resets the cursor statics and redirects Console. Parallel runs are off
 * because the scene, input, cursor and console are process-wide statics shared by every case.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Runs an empty frame, then the script ("line*frames;..."), in the scene the start builds; looks for the
    // texts in the log, the state line and quit.
    [Theory]
    [InlineData("mouse look", "mx=45 my=5;w*30", "pos (0.63, 1.00, -0.00)", "yaw 90.00 | cam y 1.00 angles (-10.00,", "cursor Locked visible False")]
    [InlineData("pitch clamp", "my=-100", "angles (90.00, 0.00, 0.00)")]
    [InlineData("follow camera", "mx=1 my=1", "cube (-6.00, 0.50, 6.00) | follow (-6.00, 2.50, 1.00) (-10.00, 10.00, 0.00)")]
    [InlineData("cube push", "w d*10;s a*10", "cube (-5.68, 0.50, 6.32)")]
    [InlineData("walk", "w*49", "pos (0.00, 1.00, 1.53) sp 3.00")]
    [InlineData("sprint eases back", "w LeftShift*200;w", "sp 12.00")]
    [InlineData("jump", "space;*38", "pos (0.00, 3.92, 0.00) sp 2.40")]
    [InlineData("space in air", "space;*45;space", "pos (0.00, 3.79, 0.00)")]
    [InlineData("landing", "space;*120", "pos (0.00, 1.01, 0.00) sp 7.32 grounded True")]
    [InlineData("crouch", "LeftControl*120", "pos (0.00, 1.00, 0.00) sp 7.00", "cam y -0.20 angles (0.00, 0.00, 0.00) | height 1.50 mesh (1.30, 0.80, 1.20)")]
    [InlineData("stand up", "LeftControl*120;*120", "cam y 1.00 angles (0.00, 0.00, 0.00) | height 2.00 mesh (1.00, 1.00, 1.00)")]
    [InlineData("wall-run right", "d*80;space;*6", "pos (1.98, 1.44", "angles (0.00, 0.00, 7.32)")]
    [InlineData("wall-run left", "mx=90;a*80;space;*6", "angles (0.00, 0.00, -7.32)")]
    [InlineData("tilt back", "d*80;space;*6;a*60", "angles (0.00, 0.00, 0.00)")]
    [InlineData("wall-jump", "d*80;space;*5;space;*130", "pos (-18.62, 1.02, 0.00)")]
    [InlineData("game over", "s*61", "Game Over! Press any key to restart.", "visible False | GAME OVER quit=False")]
    [InlineData("restart", "s*60;s x;", "pos (0.00, 1.00, 0.00) sp 0.06", "visible False quit=False")]
    [InlineData("win", "a*61", "visible False | YOU WIN quit=False")]
    [InlineData("quit", "a*60;a q", "YOU WIN quit=True")]
    public void Job(string job, string script, params string[] texts)
    {
        // The load is only pending until the first frame below; the cursor statics are reset
        // because they outlive the previous case.
        Program.Load();
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        bool quit = false;
        Application.quitting += () => quit = true;
        var log = new StringWriter();
        Console.SetOut(log);
        // This empty frame builds the pending scene and runs Start, so the scripted frames all
        // begin in a built scene with no keys held before them.
        PlayerLoop.Frame("");
        foreach (var step in script.Split(';'))
        {
            var parts = step.Split('*');
            // A step "w*30" gives 30 frames of "w", and a step with no count gives one; in "s*60;s
            // x;" the trailing empty step adds one frame with no keys.
            for (int i = 0; i < (parts.Length > 1 ? int.Parse(parts[1]) : 1); i++)
            {
                PlayerLoop.Frame(parts[0]);
            }
        }
        // The state line and flag are appended after the log, so a text such as "GAME OVER
        // quit=False" can span the end of the state and the flag.
        string seen = $"{log}{Program.State()} quit={quit}";
        Assert.All(texts, text => Assert.True(seen.Contains(text), $"{job}: {seen}"));
    }
}
