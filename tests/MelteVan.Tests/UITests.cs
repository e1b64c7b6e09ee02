using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelteVan;
using Xunit;

public class UITests
{
    /// <summary>
    /// Runs the canvas's loop on another thread and fails if it does not end within seconds.
    /// </summary>
    private static async Task RunUntilExit(UI.Canvas canvas)
    {
        Task run = Task.Run(() => canvas.Run());
        Assert.Same(run, await Task.WhenAny(run, Task.Delay(10000)));
    }

    [Fact]
    public async Task CanvasShowsChangesAndRemovesObjects()
    {
        using UI ui = new UI();
        UI.Canvas canvas = new UI.Canvas();
        List<string> touches = new List<string>();
        Assert.Equal(320, canvas.Width);
        Assert.Equal(240, canvas.Height);
        Assert.True(canvas.HasTouch && canvas.HasDisplay);

        UI.Canvas.Rectangle rectangle = new UI.Canvas.Rectangle(10, 10, 50, 50, new Color(255, 0, 0));
        UI.Canvas.Text text = new UI.Canvas.Text(100, 10, "ab");
        UI.Canvas.Line line = new UI.Canvas.Line(10, 100, 60, 120);
        UI.Canvas.Image image = new UI.Canvas.Image(200, 100, "/tmp/logo.png", 40, 30);
        rectangle.MouseDown += (sender, e) => touches.Add("rectangle");
        text.MouseDown += (sender, e) => touches.Add("text");
        line.MouseDown += (sender, e) => touches.Add("line");
        image.MouseDown += (sender, e) => touches.Add("image");
        canvas += rectangle;
        canvas += text;
        canvas += line;
        canvas += image;
        StandIn.idlStubInput("touch down 20 20");
        StandIn.idlStubInput("touch down 105 15");
        StandIn.idlStubInput("touch down 30 110");
        StandIn.idlStubInput("touch down 210 110");
        Assert.Equal(new[] { "rectangle", "text", "line", "image" }, touches);
        Assert.Equal(new Size(51, 21), line.Size);
        Assert.Equal(new Size(40, 30), image.Size);

        Size before = text.Size;
        text.Data = "abcd";
        Assert.Equal(2 * before.Width, text.Size.Width);
        Assert.Equal(before.Height, text.Size.Height);
        StandIn.idlStubInput("touch down 125 15");
        Assert.Equal("text", touches[^1]);

        canvas -= rectangle;
        StandIn.idlStubInput("touch down 20 20");
        canvas += rectangle;
        StandIn.idlStubInput("touch down 21 21");
        Assert.Equal(new[] { "text", "rectangle" }, touches.GetRange(4, 2));

        image.Dispose();
        StandIn.idlStubInput("touch down 210 110");
        canvas.Clear();
        StandIn.idlStubInput("touch down 20 20");
        StandIn.idlStubInput("touch down 105 15");
        Assert.Equal(6, touches.Count);

        UI.Canvas.Timer timer = new UI.Canvas.Timer();
        timer.Tick += (sender, e) => canvas.Exit();
        timer.Interval = 10;
        timer.Enabled = true;
        await RunUntilExit(canvas);
        timer.Dispose();
        canvas.Dispose();
    }

    [Fact]
    public void TouchReachesOnlyTheTopmostObjectUnderIt()
    {
        using UI.Canvas canvas = new UI.Canvas();
        List<string> events = new List<string>();
        UI.Canvas.Rectangle rectangle = new UI.Canvas.Rectangle(10, 10, 100, 100);
        UI.Canvas.Rectangle above = new UI.Canvas.Rectangle(50, 50, 20, 20);
        UI.Canvas.MouseEventHandler down = (sender, e) => events.Add($"down {e.X},{e.Y}");
        rectangle.MouseDown += down;
        rectangle.MouseMove += (sender, e) => events.Add($"move {e.X},{e.Y}");
        rectangle.MouseUp += (sender, e) => events.Add($"up {e.X},{e.Y}");
        above.Layer = 1;
        canvas.AddObject(rectangle);
        canvas.AddObject(above);

        StandIn.idlStubInput("touch down 20 30");
        StandIn.idlStubInput("touch move 25 35");
        StandIn.idlStubInput("touch up 26 36");
        StandIn.idlStubInput("touch down 200 200");
        StandIn.idlStubInput("touch down 55 55");
        rectangle.Virtualkeypad = true;
        StandIn.idlStubInput("touch up 40 40");
        rectangle.MouseDown -= down;
        StandIn.idlStubInput("touch down 20 30");

        Assert.Equal(new[] { "down 20,30", "move 25,35", "up 26,36", "up 40,40" }, events);
        above.Dispose();
        rectangle.Dispose();
    }

    [Fact]
    public async Task TimersTickWhileTheCanvasRunsUntilStopped()
    {
        using UI.Canvas canvas = new UI.Canvas();
        UI.Canvas.Timer counting = new UI.Canvas.Timer();
        UI.Canvas.Timer idle = new UI.Canvas.Timer();
        UI.Canvas.Timer exit = new UI.Canvas.Timer();
        int ticks = 0;
        int idleTicks = 0;
        counting.Tick += (sender, e) =>
        {
            if (++ticks == 3)
            {
                counting.Stop();
            }
        };
        counting.Interval = 5;
        counting.Start();
        idle.Tick += (sender, e) => idleTicks++;
        idle.Interval = 0;
        idle.Enabled = true;
        exit.Tick += (sender, e) => canvas.Exit();
        exit.Interval = 200;
        exit.Start();

        await RunUntilExit(canvas);

        Assert.Equal(3, ticks);
        Assert.Equal(0, idleTicks);
        counting.Dispose();
        idle.Dispose();
        exit.Dispose();
    }

    [Fact]
    public void KeypadCodesBecomeKeyDownAndKeyUp()
    {
        using UI.Keypad keypad = new UI.Keypad();
        List<string> keys = new List<string>();
        UI.Keypad.KeyEventHandler down = (sender, e) => keys.Add("down " + e.KeyChar);
        keypad.KeyDown += down;
        keypad.KeyUp += (sender, e) => keys.Add("up " + e.KeyChar);

        StandIn.idlStubInput("key 0xC1");
        StandIn.idlStubInput("key 65");
        keypad.KeyDown -= down;
        StandIn.idlStubInput("key 0xC2");
        StandIn.idlStubInput("key 0x42");

        Assert.Equal(new[] { "down A", "up A", "up B" }, keys);
    }

    [Fact]
    public void LedStateReadsBackWhatWasSet()
    {
        using UI.LED led = new UI.LED(LEDId.Error);
        led.State = LEDState.On;
        Assert.Equal(LEDState.On, led.State);
        led.State = LEDState.Off;
        Assert.Equal(LEDState.Off, led.State);
        Assert.Throws<PrinterException>(() => new UI.LED((LEDId)7));
    }
}
