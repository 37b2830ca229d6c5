/*
 * Builds a flat rectangle in 3D space from a centre point, a facing normal and an up direction,
 * and holds it as a four-vertex array plus a six-entry index array for drawing as two triangles.
 * The constructor computes the corners and fills positions, normals, texture coordinates and
 * indexes once. The SetSize overloads recompute the corners around the same Origin, Normal and Up
 * and overwrite only vertex positions and texture coordinates, so the normals and indexes set at
 * construction stay in place. Texture coordinates live in fields, so a sub-rectangle stored by one
 * SetSize call is reused by later calls that do not pass one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;


namespace WindowsGame1
{
    public class Quad
    {
        public Vector3 Origin;


        public Vector3 UpperLeft;


        public Vector3 LowerLeft;


        public Vector3 UpperRight;


        public Vector3 LowerRight;

        /// <summary>
        /// Facing direction of the surface, copied into each vertex normal once, in FillVertices.
        /// </summary>
        public Vector3 Normal;


        public Vector3 Up;


        /// <summary>
        /// Cross product of Normal and Up, recomputed before every corner calculation; with Normal
        /// (0,0,1) and Up (0,1,0) it is (-1,0,0).
        /// </summary>
        public Vector3 Left;

        public VertexPositionNormalTexture[] Vertices;
        public int[] Indexes;
        /// <summary>
        /// By default the texture coordinates span the whole texture, from (0,0) at the upper left
        /// to (1,1) at the lower right.
        /// </summary>
        public Vector2 textureUpperLeft = new Vector2(0, 0);
        public Vector2 textureUpperRight = new Vector2(1, 0);
        public Vector2 textureLowerLeft = new Vector2(0, 1);
        public Vector2 textureLowerRight = new Vector2(1, 1);

        public Quad(Vector3 origin, Vector3 normal, Vector3 up,
            float width, float height)
        {
            Vertices = new VertexPositionNormalTexture[4];
            Indexes = new int[6];
            Origin = origin;
            Normal = normal;
            Up = up;
            Left = Vector3.Cross(normal, Up);
            // Worked example: origin (0,0,0), normal (0,0,1), up (0,1,0), width 2 and height 2
            // give uppercenter (0,1,0), UpperLeft (-1,1,0), UpperRight (1,1,0), LowerLeft
            // (-1,-1,0) and LowerRight (1,-1,0).
            Vector3 uppercenter = (Up * (height / 2)) + origin;
            UpperLeft = uppercenter + (Left * (width / 2));
            UpperRight = uppercenter - (Left * (width / 2));
            LowerLeft = UpperLeft - (Up * height);
            LowerRight = UpperRight - (Up * height);

            //What follows is creating a static vertex set of points that resolve into
            //a square on the screen.  The position is defined by the values set 
            //in the UpperLeft, LowerLeft, etc variables, but this position can
            //be transformed and thus changed based on our needs.
            FillVertices();
        }
        /// <summary>
        /// Resizes the quad and stores a texture sub-rectangle given by its top-left and
        /// bottom-right coordinates; the stored values persist for the other two SetSize overloads.
        /// </summary>
        public void SetSize(float w, float h, SpriteEffects f,
            Vector2 topleft, Vector2 bottomRight)
        {
            textureUpperLeft = new Vector2(topleft.X, topleft.Y);
            textureUpperRight = new Vector2(bottomRight.X, topleft.Y);
            textureLowerLeft = new Vector2(topleft.X, bottomRight.Y);
            textureLowerRight = new Vector2(bottomRight.X, bottomRight.Y);

            Left = Vector3.Cross(Normal, Up);
            Vector3 uppercenter = (Up * (h / 2)) + Origin;
            UpperLeft = uppercenter + (Left * (w / 2));
            UpperRight = uppercenter - (Left * (w / 2));
            LowerLeft = UpperLeft - (Up * h);
            LowerRight = UpperRight - (Up * h);

            // The horizontal flip keeps each corner's position but swaps the left and right
            // texture coordinates, mirroring the image across the quad.
            if (f == SpriteEffects.FlipHorizontally)
            {
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerRight;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperRight;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerLeft;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperLeft;
            }
            else
            {
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerLeft;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperLeft;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerRight;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperRight;
            }
        }
        /// <summary>
        /// Same resize and flip as the overload above, but it reuses whatever texture coordinates
        /// are already stored.
        /// </summary>
        public void SetSize(float w, float h, SpriteEffects f)
        {

            Left = Vector3.Cross(Normal, Up);
            Vector3 uppercenter = (Up * (h / 2)) + Origin;
            UpperLeft = uppercenter + (Left * (w / 2));
            UpperRight = uppercenter - (Left * (w / 2));
            LowerLeft = UpperLeft - (Up * h);
            LowerRight = UpperRight - (Up * h);
            if (f == SpriteEffects.FlipHorizontally)
            {
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerRight;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperRight;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerLeft;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperLeft;
            }
            else
            {
                Vertices[0].Position = LowerLeft;
                Vertices[0].TextureCoordinate = textureLowerLeft;

                Vertices[1].Position = UpperLeft;
                Vertices[1].TextureCoordinate = textureUpperLeft;

                Vertices[2].Position = LowerRight;
                Vertices[2].TextureCoordinate = textureLowerRight;

                Vertices[3].Position = UpperRight;
                Vertices[3].TextureCoordinate = textureUpperRight;
            }

        }

        /// <summary>
        /// Resizes without any flip, which puts the unflipped mapping of the stored texture
        /// coordinates back onto the corners.
        /// </summary>
        public void SetSize(float w, float h)
        {

            Left = Vector3.Cross(Normal, Up);
            Vector3 uppercenter = (Up * (h / 2)) + Origin;
            UpperLeft = uppercenter + (Left * (w / 2));
            UpperRight = uppercenter - (Left * (w / 2));
            LowerLeft = UpperLeft - (Up * h);
            LowerRight = UpperRight - (Up * h);

            Vertices[0].Position = LowerLeft;
            Vertices[0].TextureCoordinate = textureLowerLeft;

            Vertices[1].Position = UpperLeft;
            Vertices[1].TextureCoordinate = textureUpperLeft;

            Vertices[2].Position = LowerRight;
            Vertices[2].TextureCoordinate = textureLowerRight;

            Vertices[3].Position = UpperRight;
            Vertices[3].TextureCoordinate = textureUpperRight;


        }


        /// <summary>
        /// Only the constructor calls this, so it is the one place where vertex normals and the
        /// index array are written.
        /// </summary>
        private void FillVertices()
        {
            // Provide a normal for each vertex.
            for (int i = 0; i < Vertices.Length; i++)
            {
                Vertices[i].Normal = Normal;
            }

            // Set the position and texture coordinate for each
            // vertex
            Vertices[0].Position = LowerLeft;
            Vertices[0].TextureCoordinate = textureLowerLeft;

            Vertices[1].Position = UpperLeft;
            Vertices[1].TextureCoordinate = textureUpperLeft;

            Vertices[2].Position = LowerRight;
            Vertices[2].TextureCoordinate = textureLowerRight;

            Vertices[3].Position = UpperRight;
            Vertices[3].TextureCoordinate = textureUpperRight;

            // Set the index buffer for each vertex, using
            // clockwise winding
            //	0	1
            // 	2 	3
            Indexes[0] = 0; Indexes[1] = 1; Indexes[2] = 2;
            // The first triangle is LowerLeft, UpperLeft, LowerRight and the second is LowerRight,
            // UpperLeft, UpperRight; they share the diagonal between vertices 1 and 2.
            Indexes[3] = 2; Indexes[4] = 1; Indexes[5] = 3;
        }
    }
}
