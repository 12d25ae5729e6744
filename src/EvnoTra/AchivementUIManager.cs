namespace EvnoTra
{
    /// <summary>
    /// Opens the achievement popup and hands an accepted achievement back to StatsManager.
    /// </summary>
    public class AchivementUIManager : Singleton<AchivementUIManager>
    {
        public UIAchivement AchivementUI;

        public void DisplayNewAchivement(StatData data)
        {
            AchivementUI.NewAchivment(data);
        }

        public void AchivementAccepted(StatData data)
        {
            StatsManager.Instance.AchivementAccepted(data);
        }
    }
}
