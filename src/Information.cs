namespace Begin
{
  public class Information
  {
    public Information()
    {

    }

    /// <summary>
    /// Radius of each snowflake, which Form1 draws.
    /// </summary>
    public static double Snow_Radius = 0.4;
  }
}
