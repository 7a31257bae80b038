/*
 * Holds two enums: a choice among red, green and blue, and four directions: left, right, up and
 * down.
 */
using Flat.Screens;
using Microsoft.Xna.Framework;
using Flat.Input;
using Flat.Graphics;
using Microsoft.Xna.Framework.Graphics;
using Flat;

namespace SuperPixelQuest
{
    public enum ColorChoice
    {
        Red,
        Green,
        Blue
    }

    public enum Direction {
            Left,
            Right,
            Up,
            Down
    }
}
