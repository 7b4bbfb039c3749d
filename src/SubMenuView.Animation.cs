namespace Draterex
{
    /// <summary>
    /// The other half of SubMenuView: the animation that moves the menu in and out.
    /// </summary>
    public partial class SubMenuView
    {
        public SubMenuAnimation SubMenuAnimation
        {
            get
            {
                if (_anim == null)
                    _anim = GetComponent<SubMenuAnimation>();
                return _anim;
            }
        }
    }
}
