// The host's part: what the screen shows, as text: visible texts, buttons (pressable or locked, with their marks)
// and the board. Draw order is the scenes' hierarchy, then DialogManager's layers over them. A dialog's backdrop
// ("Blocker") takes the touches meant for all drawn before it; a mode's "HalfTransparentMask", those on its page.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using fill;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class ScreenText
{
    public class ButtonInfo
    {
        public Button Button;
        public List<string> Labels, Marks;
        public bool Pressable;
    }

    class View
    {
        public List<GameObject> Drawn;
        public Dictionary<GameObject, GameObject> Parent = new Dictionary<GameObject, GameObject>();
        public Dictionary<GameObject, int> Order = new Dictionary<GameObject, int>();
        public HashSet<GameObject> Visible = new HashSet<GameObject>();
        public string Page;

        public bool Under(GameObject go, GameObject ancestor)
        {
            for (; go != null; go = Parent.GetValueOrDefault(go))
            {
                if (go == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerable<GameObject> Subtree(GameObject root) => Drawn.Where(go => Visible.Contains(go) && Under(go, root));
    }

    public static IEnumerable<T> Live<T>() where T : Component =>
        EngineHost.AllLiveObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null);

    static View Look()
    {
        var all = EngineHost.AllLiveObjects().ToList();
        var v = new View();
        foreach (GameObject go in all)
        {
            foreach (Transform child in go.transform)
            {
                v.Parent[child.gameObject] = go;
            }
        }
        GameObject layer = DialogManager.Instance ? DialogManager.Instance.gameObject : null;
        var top = all.Where(go => v.Under(go, layer)).ToHashSet();
        v.Drawn = all.Where(go => !top.Contains(go)).Concat(all.Where(top.Contains)).ToList();
        for (int i = 0; i < v.Drawn.Count; i++)
        {
            v.Order[v.Drawn[i]] = i;
        }

        // Main's scroll view shows one page.
        var hidden = new List<GameObject>();
        ScrollRectSnap snap = Live<ScrollRectSnap>().FirstOrDefault();
        if (snap != null)
        {
            var pages = (LayoutElement[])Ui.Get(snap, "sceneElements");
            int page = snap.GetPageIndex();
            v.Page = (page + 1) + " / " + pages.Length;
            hidden.AddRange(pages.Where((p, i) => i != page).Select(p => p.gameObject));
        }
        foreach (GameObject go in v.Drawn)
        {
            Graphic graphic = go.GetComponent<Graphic>();
            if (go.activeInHierarchy && !hidden.Any(h => v.Under(go, h)) && (graphic == null || graphic.color.a > 0))
            {
                v.Visible.Add(go);
            }
        }
        return v;
    }

    static List<ButtonInfo> Buttons(View v)
    {
        var blockers = v.Drawn.Where(go => v.Visible.Contains(go) && (go.name == "Blocker" || go.name == "HalfTransparentMask")).ToList();
        var list = new List<ButtonInfo>();
        foreach (GameObject go in v.Drawn.Where(v.Visible.Contains))
        {
            Button button = go.GetComponent<Button>();
            if (button == null)
            {
                continue;
            }
            bool blocked = blockers.Any(k => v.Order[k] > v.Order[go] && !v.Under(go, k)
                && (k.name == "Blocker" || v.Under(go, v.Parent.GetValueOrDefault(k))));
            list.Add(new ButtonInfo
            {
                Button = button,
                Labels = v.Subtree(go).Select(g => g.GetComponent<Text>()).Where(t => t != null && t.text != "").Select(t => t.text).ToList(),
                Marks = v.Subtree(go).Select(Mark).Where(m => m != null).ToList(),
                Pressable = !blocked && button.IsActive() && button.IsInteractable()
            });
        }
        return list;
    }

    // Topmost first, as a finger would meet them.
    public static List<ButtonInfo> Buttons()
    {
        var list = Buttons(Look());
        list.Reverse();
        return list;
    }

    static string Mark(GameObject go)
    {
        Image image = go.GetComponent<Image>();
        return image == null || image.sprite == null ? null : string.IsNullOrEmpty(image.sprite.name) ? go.name.ToLowerInvariant() : image.sprite.name;
    }

    // A colour other than white, e.g. a stage or mode colour.
    static string Tint(GameObject go)
    {
        Graphic g = go.GetComponent<Graphic>();
        if (g == null || g.color.Equals(Color.white))
        {
            return "";
        }
        Color c = g.color;
        return string.Format(" {{#{0:X2}{1:X2}{2:X2}}}", (int)(c.r * 255 + 0.5f), (int)(c.g * 255 + 0.5f), (int)(c.b * 255 + 0.5f));
    }

    public static void Print(TextWriter output)
    {
        View v = Look();
        output.WriteLine("[scene] " + SceneManager.GetActiveScene().name + (v.Page != null ? ", page " + v.Page : ""));
        var buttons = Buttons(v).ToDictionary(b => b.Button.gameObject);
        var done = new HashSet<GameObject>();
        foreach (GameObject go in v.Drawn.Where(v.Visible.Contains))
        {
            if (done.Contains(go))
            {
                continue;
            }
            if (buttons.TryGetValue(go, out ButtonInfo b))
            {
                done.UnionWith(v.Subtree(go));
                string label = b.Labels.Count > 0 ? string.Join(" · ", b.Labels) : go.name.Replace("(Clone)", "");
                output.WriteLine("[button] " + label + Tint(go) + (b.Pressable ? " (pressable)" : " (locked)")
                    + (b.Marks.Count > 0 ? " " + string.Join(" ", b.Marks) : ""));
                continue;
            }
            Text text = go.GetComponent<Text>();
            if (text != null && text.text != "")
            {
                output.WriteLine(text.text + Tint(go));
            }
            else if (Mark(go) != null)
            {
                output.WriteLine("[image] " + Mark(go));
            }
        }
        int particles = Live<UIParticle>().Count();
        if (particles > 0)
        {
            output.WriteLine("[effect] " + particles + " particles");
        }
        PrintBoard(output);
    }

    // One line a row, top row first: '.' empty, '#' filled, 'h' hinted, ' ' no panel.
    static void PrintBoard(TextWriter output)
    {
        var cells = new Dictionary<(int, int), char>();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(TagName.Panel))
        {
            Vector3 p = go.transform.position;
            Transform hint = go.transform.Cast<Transform>().FirstOrDefault(c => c.gameObject.name == "Hint");
            bool filled = !go.GetComponent<SpriteRenderer>().color.Equals(Color.white);
            cells[(Mathf.RoundToInt(p.x), Mathf.RoundToInt(-p.y))] = filled ? '#' : hint != null && hint.gameObject.activeSelf ? 'h' : '.';
        }
        if (cells.Count == 0)
        {
            return;
        }
        int columns = cells.Keys.Max(k => k.Item1) + 1, rows = cells.Keys.Max(k => k.Item2) + 1;
        output.WriteLine("[board]");
        for (int r = 0; r < rows; r++)
        {
            output.WriteLine(new string(Enumerable.Range(0, columns).Select(c => cells.GetValueOrDefault((c, r), ' ')).ToArray()).TrimEnd());
        }
    }
}
