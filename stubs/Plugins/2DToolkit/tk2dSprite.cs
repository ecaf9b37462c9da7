// Working replacement of the 2D Toolkit plug-in's static sprite (all its state is in tk2dBaseSprite).
public class tk2dSprite : tk2dBaseSprite
{
}
