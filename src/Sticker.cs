/*
 * Holds one sticker's theme and type, plus a list of file names that the constructor starts empty
 * for callers to fill.
 */
using System.Collections.Generic;

public class Sticker
{
    public StickerManager.Stickertheme theme;
    public enum stickertype{ Normal, Animated, Vocal };
    public stickertype type;
    public List<string> filename;

    public Sticker(StickerManager.Stickertheme th, stickertype ty)
    {
        this.theme = th;
        this.type = ty;
        this.filename = new List<string>();
    }
}
