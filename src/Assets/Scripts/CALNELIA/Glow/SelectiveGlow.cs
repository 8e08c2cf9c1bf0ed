/*
 * Declares an enum with two glow modes, Selective and Fullscreen.
 */
namespace CALNELIA.Glow
{
   public enum GlowType
   {
      /// <summary>
      /// Value zero, so an unassigned GlowType defaults to Selective.
      /// </summary>
      Selective,
      Fullscreen
   }
}
