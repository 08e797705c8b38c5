/*
 * Loads content through one ContentManager and keeps it under caller-chosen ids. Fonts and
 * textures go into untyped hashtables, songs and sound effects into public dictionaries. Loading
 * with an id already in use replaces the stored entry.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RalneDor.Gfx
{
    public class Assets
    {
        ContentManager content;

        Hashtable fonts = new Hashtable();
        Hashtable textures = new Hashtable();

        public Dictionary<string, Song> Songs = new Dictionary<string, Song>();
        public Dictionary<string, SoundEffect> Sfx = new Dictionary<string, SoundEffect>();

        public Assets(ContentManager content)
        {
            this.content = content;
        }

        public void LoadSong(string id, string path)
        {
            Songs[id] = content.Load<Song>(path);
        }

        public void LoadSfx(string id, string path)
        {
            Sfx[id] = content.Load<SoundEffect>(path);
        }

        public void LoadFont(string id, string path)
        {
            fonts[id] = content.Load<SpriteFont>(path);
        }

        /// <summary>
        /// A missing id yields null here, since Hashtable returns null for it and casting null
        /// succeeds; the Songs and Sfx dictionaries throw on missing keys instead.
        /// </summary>
        public SpriteFont Font(string id)
        {
            return (SpriteFont)fonts[id];
        }

        public Texture2D LoadTexture(string id, string path)
        {
            Texture2D tex = content.Load<Texture2D>(path);
            // A null id loads and returns the texture without storing it.
            if (id != null)
                textures[id] = tex;
            return tex;
        }

        public Texture2D Tex(string id)
        {
            return (Texture2D)textures[id];
        }
    }
}
