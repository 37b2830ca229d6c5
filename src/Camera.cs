/*
 * Moves and zooms the shared view matrix so that every active, non-KO player, or one chosen
 * target, stays in shot. Update finds the players' extent, derives a target zoom from its spread
 * and a target position from its midpoint, and eases the current zoom and position toward them by
 * fixed steps per call. It then clamps the position to zoom-dependent limits and writes the result
 * into Game1.viewMatrix, which AnimatedTexture reads on each draw. LookAt and LookAtSet switch
 * between following one player and framing them all, and Reset returns the view to the fixed
 * center at the widest zoom.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame1
{
    public class Camera
    {
        /// <summary>
        /// Per-call steps for zoom and position. They are static, so changing them affects every
        /// camera.
        /// </summary>
        public static float zoomSpeed = 0.015f;
        static float cameraMoveSpeed = 12f;

        player target;
        Rectangle totalArea;
        Vector3 myCamera;

        public float zoom;
        float camX;
        float camY;

        /// <summary>
        /// Not used as a rectangle: X and Width hold the upper and lower limits for the camera's X
        /// translation, and Y and Height do the same for Y.
        /// </summary>
        public Rectangle cameraBounds;
        public Point cameraCenter;

        int max_playerX = 0, max_playerY = 0;
        int min_playerX = 0, min_playerY = 0;

        int distx = 0, disty = 0;

        public bool look_at_object = false;

        float currentZoom = Max_Zoom, currentY = -1770, currentX = 300;

        /// <summary>
        /// Z translations: -3 is the furthest the camera pulls back, -1 the closest.
        /// </summary>
        public const float Max_Zoom = -3;
        public const float Min_Zoom = -1;

        public Camera()
        { }

        public Camera(Viewport view, Rectangle area, Rectangle viewable)
        {
            totalArea = area;
            cameraBounds = new Rectangle();
            cameraCenter = new Point(-1770, 300);
        }

        /// <summary>
        /// Follows one player; Update then collapses the extent to that player's position.
        /// </summary>
        public void LookAt(ref player target)
        {
            this.target = target;
            look_at_object = true;
        }

        public void LookAtSet(bool flag)
        {
            look_at_object = flag;
            zoomSpeed = 0.015f;
            cameraMoveSpeed = 12f;
        }

        /// <summary>
        /// Both speeds are doubled, so (0.01, 5) gives steps of 0.02 and 10 per call.
        /// </summary>
        public void SetZoomSpeed(float speed, float mSpeed)
        {
            zoomSpeed = speed * 2;
            cameraMoveSpeed = mSpeed * 2;
        }

        public void Update(ref player[] p)
        {
            // Min starts at the area size and max at 0. If no player is active they stay that way,
            // so the spread equals the area size.
            min_playerX = totalArea.Width;
            max_playerX = 0;

            min_playerY = totalArea.Height;
            max_playerY = 0;

            if (look_at_object)
            {
                max_playerX = min_playerX = (int)target.spriteX;
                max_playerY = min_playerY = (int)target.spriteY;
            }
            else
            {
                foreach (player a in p)
                {
                    if (a.active && !a.KO)
                    {
                        if (a.spriteX < min_playerX) min_playerX = (int)a.spriteX;
                        if (a.spriteX > max_playerX) max_playerX = (int)a.spriteX;

                        if (a.spriteY < min_playerY) min_playerY = (int)a.spriteY;
                        if (a.spriteY > max_playerY) max_playerY = (int)a.spriteY;
                    }
                }
            }

            distx = Distance(min_playerX, max_playerX);
            disty = Distance(min_playerY, max_playerY);

            // The target zoom is the more negative of -distx/700 and -disty/400. Spreads of 1400
            // and 400 give -2 and -1, so the target is -2.
            zoom = (-distx / 700.0f);
            float zoomY = (-disty / 400.0f);

            if (zoomY < zoom)
                zoom = zoomY;

            // Steps by zoomSpeed toward the target and stops once within one step of it, then
            // clamps to -3 to -1. A single target gives a spread of 0 and so settles at -1.
            if (currentZoom > zoom + zoomSpeed)
                currentZoom = currentZoom - zoomSpeed;
            else if (currentZoom < zoom - zoomSpeed)
                currentZoom = currentZoom + zoomSpeed;

            if (currentZoom < Max_Zoom)
                currentZoom = Max_Zoom;
            else if (currentZoom > Min_Zoom)
                currentZoom = Min_Zoom;

            // Allowed travel grows with zoom: 0 at -3, which pins the camera to cameraCenter, and
            // 638 by 357 at -2.
            float xx = ((currentZoom + 3) * 638);
            float yy = ((currentZoom + 3) * 357);

            cameraBounds.X = (int)(cameraCenter.X + xx);
            cameraBounds.Width = (int)(cameraCenter.X - xx);

            cameraBounds.Y = (int)(cameraCenter.Y + yy);
            cameraBounds.Height = (int)(cameraCenter.Y - yy);

            // Negated midpoint of the players' X extent, offset by 150. The camera steps toward it
            // and snaps to it once within one step.
            camX = -(max_playerX - (distx / 2) + 150);
            if (myCamera.X > camX + cameraMoveSpeed)
                myCamera.X -= cameraMoveSpeed;
            else if (myCamera.X < camX - cameraMoveSpeed)
                myCamera.X += cameraMoveSpeed;

            if (myCamera.X > camX - cameraMoveSpeed && myCamera.X < camX + cameraMoveSpeed)
                myCamera.X = camX;

            camY = max_playerY - (disty / 2);
            if (myCamera.Y > camY + cameraMoveSpeed)
                myCamera.Y -= cameraMoveSpeed;
            else if (myCamera.Y < camY - cameraMoveSpeed)
                myCamera.Y += cameraMoveSpeed;

            if (myCamera.Y > camY - cameraMoveSpeed && myCamera.Y < camY + cameraMoveSpeed)
                myCamera.Y = camY;

            // Clamp applied after easing: with center X of -1770 and zoom -2, X is held between
            // -2408 and -1132.
            if (myCamera.X > cameraBounds.X)
                myCamera.X = cameraBounds.X;
            else if (myCamera.X < cameraBounds.Width)
                myCamera.X = cameraBounds.Width;

            if (myCamera.Y > cameraBounds.Y)
                myCamera.Y = cameraBounds.Y;
            else if (myCamera.Y < cameraBounds.Height)
                myCamera.Y = cameraBounds.Height;

            // Zoom is carried in the Z component of the same translation.
            Game1.viewMatrix = Matrix.CreateTranslation(myCamera.X, myCamera.Y, currentZoom);
        }

        public int Distance(int min, int max)
        {
            return Math.Abs(max - min);
        }

        public void Reset()
        {
            look_at_object = false;
            target = null;
            currentY = cameraCenter.X;
            currentX = cameraCenter.Y;
            currentZoom = Max_Zoom;
            // Puts the view back at cameraCenter at the widest zoom at once, without easing.
            Game1.viewMatrix = Matrix.CreateTranslation(cameraCenter.X, cameraCenter.Y, Max_Zoom);
        }
    }
}
