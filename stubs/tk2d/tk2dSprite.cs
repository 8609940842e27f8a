// Replacement for the 2D Toolkit plug-in (not in any registry): tk2dSprite, the plain sprite.
public class tk2dSprite : tk2dBaseSprite
{
}
