/*
 * Draws a textured 3D scene with fixed-function OpenGL through OpenTK. The scene holds a tree of
 * stacked cones on a trunk, a box-shaped house with gable ends, door, windows and roof, a round
 * snowy ground disc on a flared metal base, and plain or translucent spheres. The static drawing
 * methods repeat one cycle per surface: enable texturing, set white, build a texture from an
 * embedded bitmap, bind it, emit geometry, then delete the texture. The constructor needs a
 * current GL context and takes the GLControl whose size sets the projection and viewport. The
 * instance methods then bracket a frame: ClearDisplay first, then lighting and drawing, then
 * Display.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using WindowsFormsApplication3.Properties;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Begin
{
  class OpenGL_Objects
  {
    /// <summary>
    /// Draws the tree, trunk and house in one pass, creating and deleting a separate texture for
    /// each material, so the textures are rebuilt on every call.
    /// </summary>
    public static void CreateTree()
    {
      // Declared outside the loop so the trunk placement below can reuse its final value.
      int layer = 0;
     
      InitTexturing();
      GL.Color4(Color.White);
      Bitmap bmp = Resources.tree;
      int T;
      T = CreateTextureFromBitmap(bmp);
      // The bitmap can be disposed here because TexImage2D has already copied its pixels into GL.
      bmp.Dispose();
      GL.BindTexture(TextureTarget.Texture2D, T);
      // Eleven stacked cones: each layer sits 5 units lower and grows wider (radius 5+2*layer) and
      // taller (10+layer), so layer=10 gives radius 25, height 20 at y=-20.
      for (layer = 0; layer < 11; layer++)
      {
        GL.PushMatrix();
        GL.Translate(-45.0f, 30.0f - 5.0f * layer, 0.0f);
        // Glu.Cylinder grows along +z, and +90 degrees about x turns +z into -y, so each cone
        // hangs downward with its zero-radius apex at the translated point; layer 0 has its apex
        // at y=30 and its radius-5 base at y=20.
        GL.Rotate(90.0f, 1.0f, 0.0f, 0.0f);
        IntPtr quadric00;
        quadric00 = Glu.NewQuadric();
        Glu.QuadricTexture(quadric00, true);
        // Eight slices give each cone an octagonal cross-section; the quadric is freed each pass,
        // so none outlives its layer.
        Glu.Cylinder(quadric00, 0, 5 + 2 * layer, 10 + layer, 8, 8);
        Glu.DeleteQuadric(quadric00);
        GL.PopMatrix();
      }
      GL.DeleteTexture(T);
      InitTexturing();
      GL.Color4(Color.White);
       bmp = Resources.wood;
       T = CreateTextureFromBitmap(bmp);
       bmp.Dispose();
       GL.BindTexture(TextureTarget.Texture2D, T);
       GL.PushMatrix();
       // layer is 11 after the loop, so the trunk starts at y=-25, just under the lowest cone, and
       // extends 30 units down to y=-55.
       GL.Translate(-45.0f, 30.0f - 5.0f * layer, 0.0f);
       GL.Rotate(90.0f, 1.0f, 0.0f, 0.0f);
       IntPtr quadric0 = Glu.NewQuadric();
       Glu.QuadricTexture(quadric0, true);
       // Trunk of radius 4, drawn with the same downward rotation as the cones.
       Glu.Cylinder(quadric0, 4, 4, 30, 10, 10);
       Glu.DeleteQuadric(quadric0);
       GL.PopMatrix();
       GL.DeleteTexture(T);

     
       InitTexturing();
       GL.Color4(Color.White);
       bmp = Resources.wall;
       T = CreateTextureFromBitmap(bmp);
       bmp.Dispose();
       GL.BindTexture(TextureTarget.Texture2D, T);
       // Four walls enclose the box x -10..60, y -50..-10, z -20..20; this one is the back face at
       // z=-20.
       GL.Begin(BeginMode.Polygon);
       GL.TexCoord2(0, 0); GL.Vertex3(-10, -50, -20);
       GL.TexCoord2(1, 0); GL.Vertex3(60, -50, -20);
       GL.TexCoord2(1, 1); GL.Vertex3(60, -10, -20);
       GL.TexCoord2(0, 1); GL.Vertex3(-10, -10, -20);
       GL.End();

       GL.Begin(BeginMode.Polygon);
       GL.TexCoord2(0, 0); GL.Vertex3(-10, -50, 20);
       GL.TexCoord2(1, 0); GL.Vertex3(60, -50, 20);
       GL.TexCoord2(1, 1); GL.Vertex3(60, -10, 20);
       GL.TexCoord2(0, 1); GL.Vertex3(-10, -10, 20);
       GL.End();

       GL.Begin(BeginMode.Polygon);
       GL.TexCoord2(0, 0); GL.Vertex3(-10, -50, 20);
       GL.TexCoord2(1, 0); GL.Vertex3(-10, -50, -20);
       GL.TexCoord2(1, 1); GL.Vertex3(-10, -10, -20);
       GL.TexCoord2(0, 1); GL.Vertex3(-10, -10, 20);
       GL.End();

       GL.Begin(BeginMode.Polygon);
       GL.TexCoord2(0, 0); GL.Vertex3(60, -50, 20);
       GL.TexCoord2(1, 0); GL.Vertex3(60, -50, -20);
       GL.TexCoord2(1, 1); GL.Vertex3(60, -10, -20);
       GL.TexCoord2(0, 1); GL.Vertex3(60, -10, 20);
       GL.End();

       // Gable triangles close each end from the eaves at y=-10, z=±20 up to the ridge point at
       // y=20, z=0.
       GL.Begin(BeginMode.Polygon);
       GL.TexCoord2(0, 0); GL.Vertex3(60, 20, 0);
       GL.TexCoord2(0, 1); GL.Vertex3(60, -10, 20);
       GL.TexCoord2(.5, 1); GL.Vertex3(60, -10, -20);
       GL.End();

       GL.Begin(BeginMode.Polygon);
       GL.TexCoord2(0, 0); GL.Vertex3(-10, 20, 0);
       GL.TexCoord2(0, 1); GL.Vertex3(-10, -10, 20);
       GL.TexCoord2(.5, 1); GL.Vertex3(-10, -10, -20);
       GL.End();
       // Texturing is switched off after each surface; the next InitTexturing turns it back on.
       GL.Disable(EnableCap.Texture2D);
       GL.DeleteTexture(T);

       InitTexturing();
       GL.Color4(Color.White);
       bmp = Resources.door;
       T = CreateTextureFromBitmap(bmp);
       bmp.Dispose();
       GL.BindTexture(TextureTarget.Texture2D, T);
       GL.Begin(BeginMode.Polygon);
       // Set at z=21, one unit in front of the front wall, so the door does not share the wall's
       // plane and flicker against it in the depth test.
       GL.TexCoord2(0, 0); GL.Vertex3(40, -50, 21);
       GL.TexCoord2(1, 0); GL.Vertex3(50, -50, 21);
       GL.TexCoord2(1, 1); GL.Vertex3(50, -20, 21);
       GL.TexCoord2(0, 1); GL.Vertex3(40, -20, 21);
       GL.End();
       GL.Disable(EnableCap.Texture2D);
       GL.DeleteTexture(T);

       InitTexturing();
       GL.Color4(Color.White);
       bmp = Resources.window;
       T = CreateTextureFromBitmap(bmp);
       bmp.Dispose();
       GL.BindTexture(TextureTarget.Texture2D, T);
       GL.Begin(BeginMode.Polygon);
       GL.TexCoord2(0, 0); GL.Vertex3(-5, -30, 21);
       GL.TexCoord2(1, 0); GL.Vertex3(20, -30, 21);
       GL.TexCoord2(1, 1); GL.Vertex3(20, -20, 21);
       GL.TexCoord2(0, 1); GL.Vertex3(-5, -20, 21);
       GL.End();

       GL.Begin(BeginMode.Polygon);
       // The second window sits at z=-21, just outside the back wall.
       GL.TexCoord2(0, 0); GL.Vertex3(15, -30, -21);
       GL.TexCoord2(1, 0); GL.Vertex3(40, -30, -21);
       GL.TexCoord2(1, 1); GL.Vertex3(40, -20, -21);
       GL.TexCoord2(0, 1); GL.Vertex3(15, -20, -21);
       GL.End();
       GL.Disable(EnableCap.Texture2D);
       GL.DeleteTexture(T);


      InitTexturing();
      GL.Color4(Color.White);
      bmp = Resources.roof;
      T = CreateTextureFromBitmap(bmp);
      bmp.Dispose();
      GL.BindTexture(TextureTarget.Texture2D, T);
      // Two roof slopes run from the eaves at z=-20 and z=20 up to the ridge line at y=20, z=0,
      // meeting the gable apexes.
      GL.Begin(BeginMode.Polygon);
      GL.TexCoord2(0, 0); GL.Vertex3(-10,-10, -20);
      GL.TexCoord2(1, 0); GL.Vertex3(60, -10, -20);
      GL.TexCoord2(1, 1); GL.Vertex3(60, 20, 0);
      GL.TexCoord2(0, 1); GL.Vertex3(-10, 20, 0);
      GL.End();

      GL.Begin(BeginMode.Polygon);
      GL.TexCoord2(0, 0); GL.Vertex3(-10, -10, 20);
      GL.TexCoord2(1, 0); GL.Vertex3(60, -10, 20);
      GL.TexCoord2(1, 1); GL.Vertex3(60, 20, 0);
      GL.TexCoord2(0, 1); GL.Vertex3(-10, 20, 0);
      GL.End();
      GL.Disable(EnableCap.Texture2D);
      GL.DeleteTexture(T);

  

    }

    private static int GiveMeATexture()
    {
      // Returns a fresh, unbound texture name.
      return GL.GenTexture();
    }

    private static void SetParameters()
    {
      // Only mip level 0 is ever uploaded, so the minifying filter must not be a mipmap mode; GL's
      // default min filter uses mipmaps and would leave the texture incomplete.
      GL.TexParameter(TextureTarget.Texture2D,TextureParameterName.TextureMagFilter,(int)All.Nearest);
      GL.TexParameter(TextureTarget.Texture2D,TextureParameterName.TextureMinFilter,(int)All.Nearest);
    }

    public static int CreateTextureFromFile(string path)
    {
      // The image is copied into a Bitmap, and both are disposed by the using blocks once the
      // upload returns.
      using (Image image = Image.FromFile(path))
      using (Bitmap bitmap = new Bitmap(image))
        return CreateTextureFromBitmap(bitmap);
    }

    public static int CreateTextureFromBitmap(Bitmap bitmap)
    {
      // 32bpp rows are always 4-byte aligned, which matches GL's default unpack alignment, and the
      // bytes lie in memory as B,G,R,X, which is why the upload below reads Bgra; Scan0 points at
      // the image's top row, which GL stores as t=0.
      BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
          ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
        
      // The texture must be bound before TexImage2D and SetParameters, because both act on
      // whatever is bound; it stays bound when this method returns.
      int ID = GiveMeATexture();
      GL.BindTexture(TextureTarget.Texture2D, ID);

      GL.TexImage2D(TextureTarget.Texture2D, 
        0, 
        PixelInternalFormat.Rgba, 
        data.Width, 
        data.Height, 
        0,
         OpenTK.Graphics.OpenGL.PixelFormat.Bgra, 
         PixelType.UnsignedByte, 
         data.Scan0);

       // Safe to unlock after the upload because GL keeps its own copy of the pixels.
       bitmap.UnlockBits(data);

      SetParameters();

      return ID;
    }

    public static void InitTexturing()
    {
      GL.Enable(EnableCap.Texture2D);
    }

    private static void Upload(int width, int height, bool alpha, byte[] bytes)
    {
      // Expects 3 bytes per pixel; with GL's default 4-byte row alignment, a width of 5 needs 16
      // bytes per row, not 15.
      GL.TexImage2D(TextureTarget.Texture2D, 
        0, 
        PixelInternalFormat.Rgb, 
        width, 
        height, 
        0,
        OpenTK.Graphics.OpenGL.PixelFormat.Rgb, 
        PixelType.UnsignedByte,
         bytes);
    }

    /// <summary>
    /// Draws a ground disc of radius rad at y=-50 and two metal bands beneath it, each with its own
    /// short-lived texture.
    /// </summary>
    public static void CreateField(int rad)
    {
      InitTexturing();
      GL.Color4(Color.White);
      Bitmap bmp = Resources.snow;
      int T;
      T = CreateTextureFromBitmap(bmp);
      bmp.Dispose();
      GL.BindTexture(TextureTarget.Texture2D, T);
      GL.Begin(BeginMode.Polygon);
      for(int i =0;i<100;++i)
      {
        
        // Texture coordinates scale by rad/200, so rad=100 spans -0.5..0.5; values outside 0..1
        // wrap under GL's default repeat mode.
        GL.TexCoord2(Math.Cos(i * 2 * Math.PI / 100)*rad/200,Math.Sin(i * 2 * Math.PI / 100)*rad/200);
        // A 100-sided polygon on a circle in the xz plane; i=25 gives the point (0, -50, rad).
        GL.Vertex3(Math.Cos(i * 2 * Math.PI / 100)*rad, -50, Math.Sin(i * 2 * Math.PI / 100)*rad);
       
      }
      GL.End();
      GL.Disable(EnableCap.Texture2D);
      GL.DeleteTexture(T);
      InitTexturing();
      GL.Color4(Color.White);
      bmp = Resources.metal;
      T = CreateTextureFromBitmap(bmp);
      bmp.Dispose();
      GL.BindTexture(TextureTarget.Texture2D, T);
      GL.PushMatrix();
      GL.Translate(0, -50, 0);
      GL.Rotate(90,1, 0, 0);
      IntPtr quadric2 = Glu.NewQuadric();
      Glu.QuadricTexture(quadric2, true);
      // After the rotation this runs from y=-50 down to y=-70 and widens from radius 86 to 100.
      Glu.Cylinder(quadric2, 86, 100, 20, 50, 50);
      Glu.DeleteQuadric(quadric2);
      GL.PopMatrix();
      GL.PushMatrix();
      GL.Translate(0, -70, 0);
      GL.Rotate(90, 1, 0, 0);
      IntPtr quadric3 = Glu.NewQuadric();
      Glu.QuadricTexture(quadric3, true);
      // A straight band of radius 100 from y=-70 down to y=-80, continuing below the flared one.
      Glu.Cylinder(quadric3, 100, 100, 10, 50, 50);
      Glu.DeleteQuadric(quadric3);
      GL.PopMatrix();
      GL.Disable(EnableCap.Texture2D);
      GL.DeleteTexture(T);
    }
    OpenTK.GLControl FRAME;
    public OpenGL_Objects(OpenTK.GLControl FRAME)
    {
      this.FRAME = FRAME;
      GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
      GL.LoadIdentity();
      // The aspect ratio comes from the control's size at construction; near plane 1, far plane
      // 10000.
      Glu.Perspective(45.0, (double)FRAME.Width / FRAME.Height, 1.0, 10000.0);
      GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
      GL.LoadIdentity();
      GL.Viewport(0, 0, FRAME.Width, FRAME.Height);

    }
    /// <summary>
    /// Raised by 0.001 on each CreateGlassSphere call.
    /// </summary>
    float z = 0.1f;
    /// <summary>
    /// Uses a square viewport sized by the shorter side, which keeps the aspect of 1 that the
    /// square control gives at start from stretching the scene.
    /// </summary>
    public void set(OpenTK.GLControl FRAME)
    {
      // For example, an 800x600 control gets a 600x600 viewport anchored at the lower-left corner.
      if (FRAME.Width < FRAME.Height)
        GL.Viewport(0, 0, FRAME.Width, FRAME.Width);
      else
        GL.Viewport(0, 0, FRAME.Height, FRAME.Height);
    }
    /// <summary>
    /// brightness sets the grey diffuse level of Light0 and brightness2 that of Light1; both lights
    /// and the depth test are left enabled.
    /// </summary>
    public void LightOn(float brightness, float brightness2)
    {



      GL.PushMatrix();
      GL.LoadIdentity();

      GL.PopMatrix();

      GL.ShadeModel(ShadingModel.Smooth);

      GL.ClearDepth(1.0f);
      GL.Enable(EnableCap.DepthTest);
      GL.DepthFunc(DepthFunction.Lequal);
      GL.Hint(HintTarget.PerspectiveCorrectionHint, HintMode.Nicest);


      // The light-model ambient is a single global value, so the 0.3 set later in this method
      // replaces this 0.1 before anything is drawn.
      float[] model_ambient = { 0.1f, 0.1f, 0.1f, 1.0f };//Do swiatla globalnego

      float[] diffuse =  {brightness, brightness, brightness, 1.0f};
      float[] specular = { 0.7f, 0.7f, 0.3f,1.0f };
      // w=0 makes Light0 directional, shining from the (1,1,0) direction; GL transforms the
      // position by the modelview current at this call.
      float[] position = { 1.0f, 1.0f, 0.0f, 0.0f };

      GL.LightModel(LightModelParameter.LightModelAmbient, model_ambient);

      GL.Light(LightName.Light0, LightParameter.Diffuse, diffuse);
      GL.Light(LightName.Light0, LightParameter.Specular, specular);
      GL.Light(LightName.Light0, LightParameter.Position, position);
      GL.Enable(EnableCap.Light0);

      // With color material on, each GL.Color call drives the material's ambient and diffuse, so
      // the white set before each texture lets the texture show at full strength under lighting.
      GL.Enable(EnableCap.ColorMaterial);

      GL.ShadeModel(ShadingModel.Smooth);
      // Two-sided lighting also lights back faces, which the single-sided gable and roof polygons
      // show from inside or behind.
      GL.LightModel(LightModelParameter.LightModelTwoSide, 1.0f);

      GL.DepthFunc(DepthFunction.Lequal);
      GL.Enable(EnableCap.DepthTest);
      GL.Enable(EnableCap.Lighting);

      GL.Enable(EnableCap.Light0);


      //swiatlo 1
      
      float[] model_ambient2 = { 0.3f, 0.3f, 0.3f, 1.0f };//Do swiatla globalnego

      float[] diffuse2 = { brightness2, brightness2, brightness2, 1.0f };
      float[] specular2 = { 0.7f, 0.7f, 0.3f, 1.0f };
      // w=1 makes Light1 a point light at x=400.
      float[] position2 = { 400.0f, 1.0f, 1.0f, 1.0f };

      GL.LightModel(LightModelParameter.LightModelAmbient, model_ambient2);

      GL.Light(LightName.Light1, LightParameter.Diffuse, diffuse2);
      GL.Light(LightName.Light1, LightParameter.Specular, specular2);
      GL.Light(LightName.Light1, LightParameter.Position, position2);
      GL.Enable(EnableCap.Light1);

      GL.Enable(EnableCap.ColorMaterial);

      GL.ShadeModel(ShadingModel.Smooth);
      GL.LightModel(LightModelParameter.LightModelTwoSide, 1.0f);

      GL.DepthFunc(DepthFunction.Lequal);
      GL.Enable(EnableCap.DepthTest);
      GL.Enable(EnableCap.Lighting);

      GL.Enable(EnableCap.Light1);

    }
    public void CreateSphere(double radius, int slices, int stacks, float tr1, float tr2, float tr3)
    {
      IntPtr quadric0;
      GL.PushMatrix();
      // Push and Pop keep the translation from reaching later draws; the sphere is drawn white and
      // without texture coordinates.
      GL.Translate(tr1, tr2, tr3);
      quadric0 = Glu.NewQuadric();

      GL.Color3(Color.White);
      Glu.Sphere(quadric0, radius, slices, stacks);
      Glu.DeleteQuadric(quadric0);
      GL.PopMatrix();
    }
    public void CreateGlassSphere(double radius, int slices, int stacks, Color rgb, float tr1, float tr2, float tr3, int rotangle, float rot1, float rot2, float rot3)
    {

      z += 0.001f;
      IntPtr quadric1;
      GL.PushMatrix();
      // SrcAlpha/One blending adds 0.2 times each fragment's lit color to what is already drawn,
      // so the sphere brightens the scene behind it instead of covering it.
      GL.Enable(EnableCap.Blend);
      GL.Enable(EnableCap.ColorMaterial);
      GL.BlendFunc(BlendingFactorSrc.SrcAlpha,BlendingFactorDest.One);
      float[] specular = { 0.2f, 0.2f, 0.2f, 0.2f };
      // This specular material remains GL state after the method returns and applies to later lit
      // draws.
      GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Specular, specular);
      GL.Translate(tr1, tr2, tr3);
      // The angle gets a fixed 270-degree offset and the axis x component 180; with rotangle 0 and
      // all rot arguments 0 this is 270 degrees about the x axis.
      GL.Rotate(rotangle + 270, rot1 + 180.0f, rot2, rot3);
     
      quadric1 = Glu.NewQuadric();
      GL.Color4(0.1f, 0.1f, 0.2f, 0.2f);
      Glu.QuadricDrawStyle(quadric1, QuadricDrawStyle.Fill);
      Glu.QuadricOrientation(quadric1, QuadricOrientation.Outside);
      // Smooth normals facing outward give the lighting a rounded highlight.
      Glu.QuadricNormal(quadric1, QuadricNormal.Smooth);
      Glu.Sphere(quadric1, radius, slices, stacks);
      Glu.DeleteQuadric(quadric1);
      GL.PopMatrix();

      // Blending is turned off so later geometry draws opaque; color material stays enabled.
      GL.Disable(EnableCap.Blend);
    }
    public void Display()
    {
      // Presents the back buffer; call it after all drawing for the frame.
      FRAME.SwapBuffers();
    }
    public void ClearDisplay()
    {
      // Clearing depth as well as color lets each frame's depth test start fresh.
      GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

    }
  }
}
