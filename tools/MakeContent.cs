// Writes the placeholder models (.xnb) and XACT audio files (.xgs, .xwb, .xsb) that MonoGame's
// content pipeline cannot build on these machines, in the binary layouts that MonoGame's
// ModelReader, AudioEngine, WaveBank and SoundBank read. Run from the repository's root:
//   dotnet run tools/MakeContent.cs
// The files land in src/Content/Models and src/Content/Audio, which Content.mgcb copies.
using System.Numerics;
using System.Text;

const string Content = "src/Content";
Directory.CreateDirectory(Content + "/Models");
Directory.CreateDirectory(Content + "/Audio");

// Models: one mesh, one part, vertices of position and normal, lit by BasicEffect.
Vector3 X = Vector3.UnitX, Y = Vector3.UnitY, Z = Vector3.UnitZ;
var card = Quad(Vector3.Zero, Z * 0.02f, X * 0.014f);
WriteModel("cards", card, new Vector3(0.95f, 0.95f, 0.9f));
WriteModel("selectedCard", card, new Vector3(0.9f, 0.05f, 0.05f));
WriteModel("Room", Quad(Vector3.Zero, Z * 2.5f, X * 2.5f), new Vector3(0.35f, 0.22f, 0.12f));
var cup = new List<Vector3>();
Vector3 centre = Y * 0.045f;
foreach (var (n, u, v) in new[] { (Y, Z, X), (-Y, X, Z), (X, Y, Z), (-X, Z, Y), (Z, X, Y), (-Z, Y, X) })
{
    cup.AddRange(Quad(centre + n * (n == Y || n == -Y ? 0.045f : 0.025f),
        u * (u == Y ? 0.045f : 0.025f), v * (v == Y ? 0.045f : 0.025f)));
}
WriteModel("Plastic Cup", cup, new Vector3(0.2f, 0.35f, 0.85f));

// Two triangles facing n = u x v, wound clockwise as seen from the front; each vertex is
// followed by its normal.
static List<Vector3> Quad(Vector3 c, Vector3 u, Vector3 v)
{
    var n = Vector3.Normalize(Vector3.Cross(u, v));
    Vector3 p0 = c - u - v, p1 = c + u - v, p2 = c + u + v, p3 = c - u + v;
    var quad = new List<Vector3>();
    foreach (var p in new[] { p0, p2, p1, p0, p3, p2 })
    {
        quad.Add(p);
        quad.Add(n);
    }
    return quad;
}

void WriteModel(string name, List<Vector3> vertices, Vector3 colour)
{
    var body = new MemoryStream();
    var w = new BinaryWriter(body);
    string[] readers = { "ModelReader", "VertexDeclarationReader", "VertexBufferReader", "IndexBufferReader", "BasicEffectReader" };
    w.Write7BitEncodedInt(readers.Length);
    foreach (var reader in readers)
    {
        w.Write("Microsoft.Xna.Framework.Content." + reader + ", Microsoft.Xna.Framework.Graphics");
        w.Write(0);
    }
    w.Write7BitEncodedInt(3); // shared resources: vertex buffer, index buffer, effect
    w.Write7BitEncodedInt(1); // the model
    w.Write(1u); // one bone: no name, identity transform, no parent, no children
    w.Write7BitEncodedInt(0);
    foreach (var value in new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 })
        w.Write(value);
    w.Write((byte)0);
    w.Write(0u);
    w.Write(1); // one mesh
    w.Write7BitEncodedInt(0);
    w.Write((byte)1);
    float radius = 0;
    for (int i = 0; i < vertices.Count; i += 2)
        radius = Math.Max(radius, vertices[i].Length());
    w.Write(0f); w.Write(0f); w.Write(0f); w.Write(radius);
    w.Write7BitEncodedInt(0);
    int count = vertices.Count / 2;
    w.Write(1); // one part
    w.Write(0); w.Write(count); w.Write(0); w.Write(count / 3);
    w.Write7BitEncodedInt(0);
    w.Write7BitEncodedInt(1); w.Write7BitEncodedInt(2); w.Write7BitEncodedInt(3);
    w.Write((byte)1); // root bone
    w.Write7BitEncodedInt(0);

    w.Write7BitEncodedInt(3); // vertex buffer: position and normal, 24 bytes each
    w.Write(24); w.Write(2);
    w.Write(0); w.Write(2); w.Write(0); w.Write(0);
    w.Write(12); w.Write(2); w.Write(3); w.Write(0);
    w.Write((uint)count);
    foreach (var v in vertices)
    {
        w.Write(v.X); w.Write(v.Y); w.Write(v.Z);
    }
    w.Write7BitEncodedInt(4); // 16-bit index buffer
    w.Write(true);
    w.Write(count * 2);
    for (int i = 0; i < count; i++)
        w.Write((ushort)i);
    w.Write7BitEncodedInt(5); // BasicEffect without texture
    w.Write("");
    foreach (var c in new[] { colour, Vector3.Zero, Vector3.Zero })
    {
        w.Write(c.X); w.Write(c.Y); w.Write(c.Z);
    }
    w.Write(16f); w.Write(1f); w.Write(false);

    using var file = new BinaryWriter(File.Create(Content + "/Models/" + name + ".xnb"));
    file.Write(Encoding.ASCII.GetBytes("XNBd"));
    file.Write((byte)5); file.Write((byte)0);
    file.Write((int)body.Length + 10);
    file.Write(body.ToArray());
}

// Audio: categories Global, Default and Music; one wave of silence; every cue a sound that plays
// it, the theme song's a looping one in Music.
const byte ZeroDecibels = 0xb4;
string[] categories = { "Global", "Default", "Music" };
using (var w = new BinaryWriter(File.Create(Content + "/Audio/KingsCupSound.xgs")))
{
    w.Write(Encoding.ASCII.GetBytes("XGSF"));
    w.Write((ushort)46); w.Write((ushort)42); w.Write((ushort)0); w.Write(0u); w.Write(0u); w.Write((byte)1);
    w.Write((ushort)categories.Length); w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0);
    w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0);
    uint categoriesAt = 77, namesAt = categoriesAt + 10 * (uint)categories.Length;
    w.Write(categoriesAt); w.Write(namesAt); w.Write(0u); w.Write(0u); w.Write(0u); w.Write(0u);
    w.Write(namesAt); w.Write(namesAt); w.Write(0u); w.Write(0u); w.Write(0u);
    foreach (var category in categories)
    {
        w.Write((byte)0xff); w.Write((ushort)0); w.Write((ushort)0); w.Write((byte)0);
        w.Write((ushort)0); w.Write(ZeroDecibels); w.Write((byte)(category == "Global" ? 0 : 2));
    }
    foreach (var category in categories)
        w.Write(Encoding.ASCII.GetBytes(category + "\0"));
}

const int Rate = 22050;
var silence = new byte[Rate * 2]; // a second of 16-bit mono
using (var w = new BinaryWriter(File.Create(Content + "/Audio/Wave Bank.xwb")))
{
    int bankAt = 52, entriesAt = bankAt + 96, wavesAt = entriesAt + 24;
    w.Write(Encoding.ASCII.GetBytes("WBND"));
    w.Write(46); w.Write(44);
    w.Write(bankAt); w.Write(96); w.Write(entriesAt); w.Write(24);
    w.Write(0); w.Write(0); w.Write(0); w.Write(0); w.Write(wavesAt); w.Write(silence.Length);
    w.Write(0); w.Write(1); w.Write(Name64("Wave Bank"));
    w.Write(24); w.Write(0); w.Write(4); w.Write(0); w.Write(0L);
    int format = (1 << 2) | (Rate << 5) | (2 << 23) | (1 << 31); // PCM, mono, 2-byte blocks, 16-bit
    w.Write(0); w.Write(format); w.Write(0); w.Write(silence.Length); w.Write(0); w.Write(0);
    w.Write(silence);
}

static byte[] Name64(string name)
{
    var bytes = new byte[64];
    Encoding.ASCII.GetBytes(name).CopyTo(bytes, 0);
    return bytes;
}

string[] cues = { "theme song", "click", "shuffle", "cardFlip", "pour", "drinking" };
using (var w = new BinaryWriter(File.Create(Content + "/Audio/Sound Bank.xsb")))
{
    byte[] names = Encoding.ASCII.GetBytes(string.Join("\0", cues) + "\0");
    uint cuesAt = 74, banksAt = cuesAt + 5 * (uint)cues.Length, namesAt = banksAt + 64;
    uint soundsAt = namesAt + (uint)names.Length, clipAt = soundsAt + 19, plainSoundsAt = clipAt + 17;
    w.Write(Encoding.ASCII.GetBytes("SDBK"));
    w.Write((ushort)46); w.Write((ushort)43); w.Write((ushort)0); w.Write(0u); w.Write(0u); w.Write((byte)1);
    w.Write((ushort)cues.Length); w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)cues.Length);
    w.Write((byte)1); w.Write((ushort)cues.Length); w.Write((ushort)names.Length); w.Write((ushort)0);
    w.Write(cuesAt); w.Write(0u); w.Write(namesAt); w.Write(0u); w.Write(0u); w.Write(0u);
    w.Write(banksAt); w.Write(0u); w.Write(0u); w.Write(soundsAt);
    for (int i = 0; i < cues.Length; i++)
    {
        w.Write((byte)0);
        w.Write(i == 0 ? soundsAt : plainSoundsAt + (uint)(i - 1) * 12);
    }
    w.Write(Name64("Wave Bank"));
    w.Write(names);

    // The theme song: a sound with one clip whose one event plays wave 0 looping (count 255).
    w.Write((byte)1); w.Write((ushort)2); w.Write(ZeroDecibels); w.Write((short)0); w.Write((byte)0); w.Write((ushort)0);
    w.Write((byte)1);
    w.Write(ZeroDecibels); w.Write(clipAt); w.Write((ushort)0); w.Write((ushort)0);
    w.Write((byte)1);
    w.Write(1u); w.Write((ushort)0);
    w.Write((byte)0); w.Write((byte)0); w.Write((ushort)0); w.Write((byte)0); w.Write((byte)255);
    w.Write((ushort)0); w.Write((ushort)0);
    // The other cues: plain sounds of wave 0 in category Default.
    for (int i = 1; i < cues.Length; i++)
    {
        w.Write((byte)0); w.Write((ushort)1); w.Write(ZeroDecibels); w.Write((short)0); w.Write((byte)0); w.Write((ushort)0);
        w.Write((ushort)0); w.Write((byte)0);
    }
}
