/*
 * Places and removes dots with the mouse and draws them. Update compares each frame's mouse state
 * with the previous one, so a held button acts only once: left appends the cursor position, right
 * drops the newest. Draw renders every stored position centred on the dot texture that LoadContent
 * loads.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SmallXNADrawingGame
{
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Texture2D textureDot;
        Vector2 halfSizeOfDot;

        MouseState currentMouse;
        MouseState oldMouse;

        /// <summary>
        /// Kept in click order, so the last entry is the one a right click removes and is drawn on
        /// top.
        /// </summary>
        List<Vector2> positionOfDots = new List<Vector2>();

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferHeight = 600;
            graphics.PreferredBackBufferWidth = 800;
            Content.RootDirectory = "Content";

            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            textureDot = Content.Load<Texture2D>("dot");
            // Integer halves, so a 9x9 texture gives (4, 4); subtracting this when drawing centres
            // the texture on the clicked point.
            halfSizeOfDot = new Vector2(textureDot.Width / 2, textureDot.Height / 2);
        }

        protected override void Update(GameTime gameTime)
        {
            currentMouse = Mouse.GetState();

            // add new position when mouse pressed
            if (currentMouse.LeftButton == ButtonState.Pressed && oldMouse.LeftButton == ButtonState.Released)
            {
                positionOfDots.Add(new Vector2(currentMouse.X, currentMouse.Y));
            }

            // remove last position when mouse pressed
            if (currentMouse.RightButton == ButtonState.Pressed && oldMouse.RightButton == ButtonState.Released)
            {
                // Keeps a right click on an empty list from throwing.
                if (positionOfDots.Count > 0)
                {
                    positionOfDots.RemoveAt(positionOfDots.Count - 1);
                }
            }

            base.Update(gameTime);

            // Saved after both checks so the next frame's edge tests see this frame's buttons.
            oldMouse = currentMouse;
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            spriteBatch.Begin();

            // draw a dot at each position
            foreach (Vector2 position in positionOfDots)
            {
                spriteBatch.Draw(textureDot, position - halfSizeOfDot, Color.White);
            }

            base.Draw(gameTime);
            spriteBatch.End();
        }
    }
}
