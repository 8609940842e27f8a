/// <summary>
/// The service ServiceFactory holds for GaltaLorService.
/// </summary>
public interface IGaltaLorService {
}
