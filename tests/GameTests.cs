using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs frames of the scene that the start builds, through the real scripts.
public class GameTests
{
    static movement Player => Program.player;
    static Vector3 Position => Player.transform.position;
    static Vector3 Cam => Program.look.transform.localEulerAngles;

    public GameTests()
    {
        if (SceneManager.scenes.Count == 0)
        {
            SceneManager.scenes.Add(Program.BuildScene);
        }
        SceneManager.LoadScene(0);
        Run("");
    }

    static void Run(string line, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame(line);
        }
    }

    // Strafes to the wall (on the right, or on the left after a half turn) and jumps onto it.
    static void WallRun(string turn = "", string strafe = "d")
    {
        Run(turn);
        Run(strafe, 80);
        Run("space");
        Run("", 5);
    }

    [Fact]
    public void MouseLookLocksCursorPitchesCameraAndTurnsPlayer()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene(0);
        Run("mx=45 my=5");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.Equal(-10, Cam.x, 3);
        Assert.Equal(1, Player.transform.forward.x, 3);
        Run("w", 30);
        Assert.True(Position.x > 0.2 && Math.Abs(Position.z) < 0.001);
        Run("my=-100");
        Assert.Equal(90, Cam.x, 3);
    }

    [Fact]
    public void FollowCameraStandsAtCubePlusOffset()
    {
        Run("w mx=1 my=1", 5);
        Assert.Equal((Program.cube.transform.position + Program.follow.offset).ToString(), Program.follow.transform.position.ToString());
        Assert.Equal("(-50.00, 50.00, 0.00)", Program.follow.transform.localEulerAngles.ToString());
    }

    [Fact]
    public void KeysPushCube()
    {
        Run("w d");
        Assert.Equal("(0.16, 0.00, 0.16)", Program.cube.velocity.ToString());
        Run("s a", 2);
        Assert.Equal("(-0.16, 0.00, -0.16)", Program.cube.velocity.ToString());
    }

    [Fact]
    public void SpeedEasesTowardsWalkAndSprint()
    {
        Run("w", 49);
        Assert.Equal(3, Player.currentsp, 3);
        Assert.True(Position.z > 1);
        Run("w LeftShift", 150);
        Assert.Equal(12, Player.currentsp, 3);
        Run("w");
        Assert.Equal(11.94, Player.currentsp, 3);
    }

    [Fact]
    public void JumpLiftsFromGroundOnlyAndLands()
    {
        Assert.True(Player.isGrounded);
        Run("space");
        Run("", 39);
        Assert.True(Position.y > 3.9 && !Player.isGrounded);
        float y = Position.y;
        Run("space");
        Assert.True(Position.y < y);
        Run("", 80);
        Assert.True(Player.isGrounded && Position.y < 1.1);
    }

    [Fact]
    public void CrouchShrinksAndStandsBackUp()
    {
        Run("LeftControl", 120);
        Assert.Equal(-0.2, Program.look.transform.localPosition.y, 3);
        Assert.Equal("(1.30, 0.80, 1.20)", Player.mesh.localScale.ToString());
        Assert.Equal(1.5, Player.controller.height, 3);
        Assert.Equal(-0.25, Player.controller.center.y, 3);
        Assert.Equal(7, Player.currentsp, 3);
        Run("", 120);
        Assert.Equal(1, Program.look.transform.localPosition.y, 3);
        Assert.Equal(2, Player.controller.height, 3);
        Assert.Equal(0, Player.controller.center.y, 3);
    }

    [Fact]
    public void WallRunSlidesAndTiltsTowardsTheWallSide()
    {
        WallRun();
        Assert.True(Cam.z > 5);
        float y = Position.y;
        Run("");
        Assert.Equal(0.044, y - Position.y, 3);
        Run("a", 60);
        Assert.Equal(0, Cam.z, 1);
        SceneManager.LoadScene(0);
        WallRun("mx=90", "a");
        Assert.True(Cam.z < -5);
    }

    [Fact]
    public void WallJumpPushesAwayAndUpWithoutWallRunInCooldown()
    {
        WallRun();
        Vector3 before = Position;
        for (int i = 0; i < 10; i++)
        {
            float y = Position.y;
            Run(i == 0 ? "space" : "");
            Assert.True(Position.y > y);
        }
        Assert.Equal(before.x - 0.2, Position.x, 3);
        Run("", 3);
        Assert.True(Cam.z > 3);
    }

    [Fact]
    public void KiwTriggerEndsGameAndNewKeyRestarts()
    {
        Assert.False(Program.manager.gameOverText.gameObject.activeSelf || Program.manager.gameWintxt.gameObject.activeSelf);
        var log = new StringWriter();
        Console.SetOut(log);
        Run("s", 60);
        Assert.True(Program.manager.gameOverText.gameObject.activeSelf);
        Assert.False(Program.manager.gameWintxt.gameObject.activeSelf);
        Assert.Contains("Game Over! Press any key to restart.", log.ToString());
        Run("s");
        Assert.True(Program.manager.gameOverText.gameObject.activeSelf);
        Run("s x");
        Run("");
        Assert.Equal("(0.00, 1.00, 0.00)", Position.ToString());
        Assert.False(Program.manager.gameOverText.gameObject.activeSelf);
    }

    [Fact]
    public void WiwTriggerWinsAndNewKeyQuits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run("a", 60);
        Assert.True(Program.manager.gameWintxt.gameObject.activeSelf);
        Assert.False(Program.manager.gameOverText.gameObject.activeSelf);
        Run("a");
        Assert.False(quit);
        Run("a q");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
