/*
 * Pause menu controller whose initialization does nothing.
 */
namespace Draterex
{
    public class MenuPauseController : MenuPauseControllerBase
    {

        public override void InitializeMenuPause( MenuPauseViewModel menuPause)
        {
        }
    }
}
