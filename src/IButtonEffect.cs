/// <summary>
/// Contract for an effect that runs with no arguments through Execute.
/// </summary>
public interface IButtonEffect {
    void Execute();
}
