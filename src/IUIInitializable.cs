/// <summary>
/// UI contract: InitializeUI sets up the UI and UpdateUI refreshes it.
/// </summary>
public interface IUIInitializable
{
    void InitializeUI();
    void UpdateUI();
}
