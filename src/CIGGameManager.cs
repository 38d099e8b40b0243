namespace LORROTEC
{
    /// <summary>
    /// Base of the game's managers. Each registers itself with CGameManager when it wakes; the game
    /// manager flags it as a genuine start, starts it and updates it.
    /// </summary>
    public class CIGGameManager : CObjectBehaviour
    {
        public bool m_bGenuineStart = false;

        private void Awake()
        {
            CGameManager.AddManager(this);
        }
    }
}
