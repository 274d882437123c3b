/// <summary>
/// Screens that UIManager loads by enum value rather than by class. A value would carry
/// [StringValue("ClassName")]: the name of its UIBase subclass, which is also the name of its
/// prefab under Prefabs/UI/. The game registers no screen this way (every screen is loaded by its
/// class through GetUI&lt;T&gt;), so the enum has no values.
/// </summary>
public enum UIType
{
}
