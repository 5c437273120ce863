namespace Begin
{
  public class Information
  {
    public Information()
    {

    }

    /// <summary>
    /// Not read in either file shown here.
    /// </summary>
    public static double Snow_Radius = 0.4;
  }
}
