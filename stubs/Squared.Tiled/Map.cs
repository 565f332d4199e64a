// Stand-in for Squared.Tiled, the TMX map library the game was written against, which no package
// registry serves. It reads orthogonal TMX maps with CSV layer data and draws their tiles from the
// tilesets' images; it holds only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Squared.Tiled
{
    public class Layer
    {
        int width;
        int height;
        int[] tiles;

        public Layer(int _width, int _height, int[] _tiles)
        {
            width = _width;
            height = _height;
            tiles = _tiles;
        }

        /// <summary>
        /// The tile id at (x, y); 0, no tile, outside the layer.
        /// </summary>
        public int GetTile(int x, int y)
        {
            if (x < 0 || y < 0 || x >= width || y >= height)
                return 0;
            return tiles[y * width + x];
        }
    }

    public class Map
    {
        public int Width;
        public int Height;
        public int TileWidth;
        public int TileHeight;
        public Dictionary<string, Layer> Layers = new Dictionary<string, Layer>();

        // First tile id of each tileset and its image, in the file's order.
        List<KeyValuePair<int, Texture2D>> tilesets = new List<KeyValuePair<int, Texture2D>>();

        /// <summary>
        /// Reads the TMX file from the content folder (layer data in CSV); each tileset image is
        /// loaded through the ContentManager under its file name without extension.
        /// </summary>
        public static Map Load(string filename, ContentManager content)
        {
            XmlDocument doc = new XmlDocument();
            using (Stream stream = TitleContainer.OpenStream(Path.Combine(content.RootDirectory, filename)))
                doc.Load(stream);
            XmlElement root = doc.DocumentElement;

            Map map = new Map();
            map.Width = int.Parse(root.GetAttribute("width"));
            map.Height = int.Parse(root.GetAttribute("height"));
            map.TileWidth = int.Parse(root.GetAttribute("tilewidth"));
            map.TileHeight = int.Parse(root.GetAttribute("tileheight"));

            foreach (XmlElement tileset in root.SelectNodes("tileset"))
            {
                string image = ((XmlElement)tileset.SelectSingleNode("image")).GetAttribute("source");
                map.tilesets.Add(new KeyValuePair<int, Texture2D>(int.Parse(tileset.GetAttribute("firstgid")),
                    content.Load<Texture2D>(Path.GetFileNameWithoutExtension(image))));
            }

            foreach (XmlElement layer in root.SelectNodes("layer"))
            {
                XmlElement data = (XmlElement)layer.SelectSingleNode("data");
                string[] cells = data.InnerText.Split(',');
                int[] tiles = Array.ConvertAll(cells, cell => int.Parse(cell.Trim()));
                map.Layers[layer.GetAttribute("name")] = new Layer(int.Parse(layer.GetAttribute("width")), int.Parse(layer.GetAttribute("height")), tiles);
            }
            return map;
        }

        /// <summary>
        /// Draws every layer's tiles that fall inside the rectangle, with the map pixel
        /// viewportPosition at the rectangle's centre.
        /// </summary>
        public void Draw(SpriteBatch batch, Rectangle rectangle, Vector2 viewportPosition)
        {
            int left = rectangle.X + rectangle.Width / 2 - (int)Math.Round(viewportPosition.X);
            int top = rectangle.Y + rectangle.Height / 2 - (int)Math.Round(viewportPosition.Y);

            foreach (Layer layer in Layers.Values)
            {
                for (int y = 0; y < Height; y++)
                {
                    for (int x = 0; x < Width; x++)
                    {
                        int id = layer.GetTile(x, y);
                        Rectangle target = new Rectangle(left + x * TileWidth, top + y * TileHeight, TileWidth, TileHeight);
                        if (id == 0 || !rectangle.Intersects(target))
                            continue;

                        // The tileset with the highest first id not above this tile holds it.
                        KeyValuePair<int, Texture2D> tileset = tilesets[0];
                        foreach (KeyValuePair<int, Texture2D> t in tilesets)
                            if (t.Key <= id)
                                tileset = t;
                        int index = id - tileset.Key;
                        int columns = tileset.Value.Width / TileWidth;
                        Rectangle source = new Rectangle(index % columns * TileWidth, index / columns * TileHeight, TileWidth, TileHeight);
                        batch.Draw(tileset.Value, target, source, Color.White);
                    }
                }
            }
        }
    }
}
