/// <summary>
/// Implemented by singletons that set themselves up once their instance is created.
/// </summary>
public interface ISingleton
{
    void OnInstanceCreated();
}
