// Stand-in for OpenTK.Compatibility's Glu, which clashes with OpenTK.Graphics.OpenGL and does
// nothing under Mesa. It holds only the members the program calls, each handed to the system's
// GLU library (libGLU.so.1), which does the real work.
using System;
using System.Runtime.InteropServices;

namespace OpenTK.Graphics
{
  public enum QuadricDrawStyle { Fill = 100012 }

  public enum QuadricNormal { Smooth = 100000 }

  public enum QuadricOrientation { Outside = 100020 }

  public static class Glu
  {
    const string Library = "libGLU.so.1";

    [DllImport(Library, EntryPoint = "gluNewQuadric")]
    public static extern IntPtr NewQuadric();

    [DllImport(Library, EntryPoint = "gluDeleteQuadric")]
    public static extern void DeleteQuadric(IntPtr quadric);

    [DllImport(Library, EntryPoint = "gluQuadricTexture")]
    public static extern void QuadricTexture(IntPtr quadric, [MarshalAs(UnmanagedType.I1)] bool texture);

    [DllImport(Library, EntryPoint = "gluQuadricDrawStyle")]
    public static extern void QuadricDrawStyle(IntPtr quadric, QuadricDrawStyle draw);

    [DllImport(Library, EntryPoint = "gluQuadricNormals")]
    public static extern void QuadricNormal(IntPtr quadric, QuadricNormal normal);

    [DllImport(Library, EntryPoint = "gluQuadricOrientation")]
    public static extern void QuadricOrientation(IntPtr quadric, QuadricOrientation orientation);

    [DllImport(Library, EntryPoint = "gluCylinder")]
    public static extern void Cylinder(IntPtr quadric, double baseRadius, double topRadius, double height, int slices, int stacks);

    [DllImport(Library, EntryPoint = "gluSphere")]
    public static extern void Sphere(IntPtr quadric, double radius, int slices, int stacks);

    [DllImport(Library, EntryPoint = "gluPerspective")]
    public static extern void Perspective(double fovy, double aspect, double zNear, double zFar);
  }
}
