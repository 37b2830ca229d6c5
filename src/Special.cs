/*
 * Holds a named special move: its input sequence as a two-dimensional control array, a progress
 * index and a consumption cost.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.Xml.Serialization;

namespace WindowsGame1
{
    public class Special
    {
        public string name;
        public control[,] sequence;
        /// <summary>
        /// move_pos is exposed both directly and through GetMPos and SetMPos; consumption defaults
        /// to 50.
        /// </summary>
        public int max = 0, move_pos = 0;
        public int consumption = 50;

        public Special(string move_name, control[,] seq)
        {
            name = move_name;
            sequence = seq;
            // Length counts every element of the 2D array, so a 4 by 2 sequence gives 8 / 2 = 4.
            max = seq.Length/2;
        }

        /// <summary>
        /// Leaves the fields unset; Instantiate fills them afterward just as the other constructor
        /// does.
        /// </summary>
        public Special()
        { }

        public void Instantiate(string move_name, control[,] seq)
        {
            name = move_name;
            sequence = seq;
            max = seq.Length / 2;
        }

        public int GetMPos()
        {
            return move_pos;
        }

        public void SetMPos(int num)
        {
            move_pos = num;
        }

    }//end of special move class

}//end of namespace
