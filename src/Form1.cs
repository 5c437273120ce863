using System;
using System.Drawing;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;

namespace Begin
{
  /// <summary>
  /// The window: a GLControl filling it, redrawn by a timer frame after frame.
  /// </summary>
  public class Form1 : Form
  {
    internal OpenTK.GLControl glControl = new OpenTK.GLControl();
    internal OpenGL_Objects globe;
    Timer timer = new Timer();
    // x, y, z of each flake, inside the globe and above the snow field at y=-50.
    internal float[,] flakes = new float[150, 3];

    public Form1()
    {
      Text = "Snow globe";
      ClientSize = new Size(600, 600);
      glControl.Dock = DockStyle.Fill;
      glControl.Load += glControl_Load;
      glControl.Resize += glControl_Resize;
      Controls.Add(glControl);

      Random random = new Random();
      for (int i = 0; i < flakes.GetLength(0); i++)
      {
        flakes[i, 0] = random.Next(-60, 60);
        flakes[i, 1] = random.Next(-50, 90);
        flakes[i, 2] = random.Next(-60, 60);
      }
      timer.Interval = 40;
      timer.Tick += timer_Tick;
    }

    void glControl_Load(object sender, EventArgs e)
    {
      globe = new OpenGL_Objects(glControl);
      timer.Start();
    }

    void glControl_Resize(object sender, EventArgs e)
    {
      if (globe != null)
        globe.set(glControl);
    }

    void timer_Tick(object sender, EventArgs e)
    {
      DrawFrame();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        timer.Dispose();
      base.Dispose(disposing);
    }

    internal void DrawFrame()
    {
      globe.ClearDisplay();
      GL.MatrixMode(MatrixMode.Modelview);
      GL.LoadIdentity();
      // Move the scene, about 110 units around the origin, in front of the camera and tilt it so
      // that the snow field shows.
      GL.Translate(0.0f, 10.0f, -350.0f);
      GL.Rotate(20.0f, 1.0f, 0.0f, 0.0f);
      globe.LightOn(0.8f, 0.5f);
      OpenGL_Objects.CreateField(100);
      OpenGL_Objects.CreateTree();
      for (int i = 0; i < flakes.GetLength(0); i++)
      {
        globe.CreateSphere(Information.Snow_Radius, 6, 6, flakes[i, 0], flakes[i, 1], flakes[i, 2]);
        // Each flake sinks a little every frame and starts again at the top once it reaches the field.
        flakes[i, 1] -= 0.5f;
        if (flakes[i, 1] < -50)
          flakes[i, 1] = 90;
      }
      // Last: the glass writes depth and would hide what is drawn after it.
      globe.CreateGlassSphere(110, 40, 40, Color.White, 0, 0, 0, 0, 0, 1, 0);
      globe.Display();
    }
  }
}
