// Replacement for the 2D Toolkit plug-in (not in any registry): tk2dSpriteDefinition, one sprite of a collection, known by its name.
public class tk2dSpriteDefinition
{
	public string name;
}
