using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Xunit;

// One GL context is current on the thread that made it: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Begin
{
  /// <summary>
  /// Each test opens the program's window, lets it draw a frame and reads back what it drew.
  /// Pixel places are in the 600x600 window, counted from its bottom-left corner as GL does.
  /// </summary>
  public class SnowGlobeTests : IDisposable
  {
    readonly Form1 form = new Form1();

    public SnowGlobeTests()
    {
      form.Show();
      Application.DoEvents();
      form.DrawFrame();
    }

    public void Dispose()
    {
      form.Dispose();
    }

    // The back buffer, which keeps the frame after the swap here; the front reads black under Xvfb.
    static byte[] Read(int x, int y, int width, int height)
    {
      GL.ReadBuffer(ReadBufferMode.Back);
      byte[] pixels = new byte[width * height * 4];
      GL.ReadPixels(x, y, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, pixels);
      return pixels;
    }

    // Median of each channel over a 7x7 block, so that a snowflake on it does not count.
    static int[] Colour(int x, int y)
    {
      byte[] pixels = Read(x - 3, y - 3, 7, 7);
      return Enumerable.Range(0, 3).Select(c => (int)pixels.Where((p, i) => i % 4 == c).OrderBy(p => p).ElementAt(24)).ToArray();
    }

    // Flake pixels in the air above the roof and the tree.
    static int[] WhitePixels()
    {
      byte[] pixels = Read(260, 400, 200, 120);
      return Enumerable.Range(0, pixels.Length / 4).Where(i => pixels[4 * i] > 150 && pixels[4 * i + 1] > 150 && pixels[4 * i + 2] > 150).ToArray();
    }

    [Fact]
    public void Start_DrawsTheGlobe()
    {
      // Read off the screen, so that only a frame that reached the window counts.
      using (Bitmap shot = new Bitmap(600, 600))
      {
        using (Graphics graphics = Graphics.FromImage(shot))
          graphics.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, shot.Size);
        int drawn = Enumerable.Range(0, 600 * 600).Count(i => shot.GetPixel(i % 600, i / 600).ToArgb() != Color.Black.ToArgb());
        Assert.True(drawn > 600 * 600 / 2, drawn + " pixels drawn");
      }
      // Frame after frame, the textures of the last frame are let go.
      int textures = LiveTextures();
      form.DrawFrame();
      Assert.Equal(textures, LiveTextures());
      // A control taller than it is wide still shows the globe.
      form.ClientSize = new Size(400, 700);
      form.globe = new OpenGL_Objects(form.glControl);
      form.DrawFrame();
      Assert.True(Colour(200, 350).Sum() > 10);
    }

    static int LiveTextures()
    {
      return Enumerable.Range(1, GL.GenTexture()).Count(GL.IsTexture);
    }

    [Fact]
    public void FieldAndBase_CarryTheSnowAndMetalTextures()
    {
      int[] snow = Colour(200, 180);
      Assert.True(snow[2] > snow[0] + 20, "snow " + string.Join(",", snow));
      int[] metal = Colour(300, 100);
      Assert.True(metal[0] > metal[1] + 30 && metal[2] > metal[1] + 30, "metal " + string.Join(",", metal));
    }

    [Fact]
    public void HouseAndTree_CarryTheRoofAndTreeTextures()
    {
      int[] roof = Colour(350, 330);
      Assert.True(roof[0] > roof[1] + 80 && roof[0] > roof[2] + 80, "roof " + string.Join(",", roof));
      int[] tree = Colour(205, 280);
      Assert.True(tree[1] > tree[0] + 80 && tree[1] > tree[2] + 80, "tree " + string.Join(",", tree));
    }

    [Fact]
    public void Lighting_SetsBothDiffusesAndBrightensTheScene()
    {
      int[] brightness = new int[2];
      float[] levels = { 0.2f, 1.0f };
      for (int i = 0; i < 2; i++)
      {
        form.globe.ClearDisplay();
        form.globe.LightOn(levels[i], levels[i] / 2);
        float[] diffuse = new float[4];
        GL.GetLight(LightName.Light0, LightParameter.Diffuse, diffuse);
        Assert.Equal(levels[i], diffuse[0]);
        GL.GetLight(LightName.Light1, LightParameter.Diffuse, diffuse);
        Assert.Equal(levels[i] / 2, diffuse[0]);
        OpenGL_Objects.CreateTree();
        form.globe.Display();
        brightness[i] = Colour(205, 280).Sum();
      }
      Assert.True(brightness[1] > brightness[0] + 30, string.Join(" < ", brightness));
    }

    [Fact]
    public void FallingSnow_WhiteFlakesMoveFromFrameToFrame()
    {
      form.DrawFrame();
      int[] before = WhitePixels();
      form.DrawFrame();
      int[] after = WhitePixels();
      Assert.True(before.Length > 10, before.Length + " flake pixels");
      Assert.NotEqual(before, after);
    }

    [Fact]
    public void FallingSnow_FlakeReachingTheFieldStartsAgainAtTheTop()
    {
      for (int i = 0; i < form.flakes.GetLength(0); i++)
        form.flakes[i, 1] = -50;
      form.DrawFrame();
      form.DrawFrame();
      Assert.True(WhitePixels().Length > 10);
    }

    [Fact]
    public void GlassSphere_LiftsTheClearColourOnlyWhereItCovers()
    {
      Assert.True(Colour(300, 540).Sum() > 10);
      Assert.Equal(0, Colour(5, 5).Sum());
    }

    [Fact]
    public void Resize_KeepsTheViewportSquareByShorterSide()
    {
      int[] viewport = new int[4];
      form.ClientSize = new Size(900, 500);
      GL.GetInteger(GetPName.Viewport, viewport);
      Assert.Equal(new[] { 0, 0, 500, 500 }, viewport);
      form.ClientSize = new Size(400, 700);
      GL.GetInteger(GetPName.Viewport, viewport);
      Assert.Equal(new[] { 0, 0, 400, 400 }, viewport);
    }

    [Fact]
    public void TextureFromFile_KeepsColoursInOrder()
    {
      string path = Path.Combine(Path.GetTempPath(), "snow-globe-test.png");
      using (Bitmap bitmap = new Bitmap(2, 1))
      {
        bitmap.SetPixel(0, 0, Color.FromArgb(255, 0, 0));
        bitmap.SetPixel(1, 0, Color.FromArgb(0, 0, 255));
        bitmap.Save(path);
      }
      OpenGL_Objects.CreateTextureFromFile(path);
      byte[] texels = new byte[8];
      GL.GetTexImage(TextureTarget.Texture2D, 0, OpenTK.Graphics.OpenGL.PixelFormat.Rgb, PixelType.UnsignedByte, texels);
      Assert.Equal(new byte[] { 255, 0, 0, 0, 0, 255 }, texels.Take(6).ToArray());
    }
  }
}
