/*
 * Cycles a gate wall through six preset colors every two seconds and, the first time the player
 * enters the trigger, recolors the level's layer-12 blocks and the player. Start sorts those
 * blocks into two lists by whether their tag matches the player's tag. OnTriggerEnter then reads
 * the wall's current color, paints both lists, the player and the player's children, retags blocks
 * unless JustChangeColor is set, and plays the parent's close animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class GateOfColor : MonoBehaviour
{
    /// <summary>
    /// Cached property id reused by every SetColor call, so emission always follows the base color.
    /// </summary>
    private static readonly int EmissionColor = Shader.PropertyToID("_EmissionColor");

    public Renderer wall;
    /// <summary>
    /// Start writes indices 0 to 5, so the array needs at least six elements or Start throws.
    /// </summary>
    public Color[] gate_color;
    public GameObject Player;
    private int rnd_color;
    private GameObject level;
    private bool CloseTheGate;
    
    private List<GameObject> againstcoloredblocks = new List<GameObject>();
    private List<GameObject> coloredblocks = new List<GameObject>();
    
    public bool JustChangeColor;

    private bool newcolor;
    
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.Find("Player");
        level = GameObject.FindWithTag("level");
        gate_color[0] = new Color(0.48f, 0.175f, 0.72f);
        gate_color[1] = new Color(0.13f, 0.13f, 0.13f);
        gate_color[2] = new Color(0.768f, 0.078f, 0.188f);
        gate_color[3] = new Color(0.819f, 0.788f, 0.098f);
        gate_color[4] = new Color(0.207f, 0.517f, 0.819f);
        gate_color[5] = new Color(0.847f, 0.439f, 0.149f);
        // Overrides any Inspector value, so by default a pass only recolors and never retags.
        JustChangeColor = true;
        // First change after one second, then every two seconds.
        InvokeRepeating(nameof(change_wall_color), 1f, 2f);

        // Only direct children of the level object are scanned; layer-12 children tagged like the
        // player go to coloredblocks, all other layer-12 children go to againstcoloredblocks.
        for (int i = 0; i < level.transform.childCount; i++)
        {
            if (!level.transform.GetChild(i).CompareTag(Player.tag) && level.transform.GetChild(i).gameObject.layer == 12)
            {
                againstcoloredblocks.Add(level.transform.GetChild(i).gameObject);
            }

            if (level.transform.GetChild(i).CompareTag(Player.tag) && level.transform.GetChild(i).gameObject.layer == 12)
            {
                coloredblocks.Add(level.transform.GetChild(i).gameObject);
            }
        }
    }

    private void change_wall_color()
    {
        // The int overload excludes the upper bound, giving an index from 0 to 5.
        rnd_color = Random.Range(0, 6);
        wall.material.color = gate_color[rnd_color];
        wall.material.SetColor(EmissionColor, wall.material.color);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Reset on every entry; it becomes true only if some colored block takes the fallback
        // color below.
        newcolor = false;
        // CloseTheGate is set at the end of this block, so the recoloring runs at most once per
        // gate.
        if (other.CompareTag(Player.tag) && other.gameObject.layer == 8  && !CloseTheGate)
        {
            foreach (var b in againstcoloredblocks)
            {
                // This runs before the player is recolored, so these blocks take the player's old
                // color.
                b.GetComponent<Renderer>().material.color = Player.GetComponent<Renderer>().material.color;
                b.GetComponent<Renderer>().material.SetColor(EmissionColor, Player.GetComponent<Renderer>().material.color);
                if (!JustChangeColor)
                {
                    b.tag = Player.tag;
                }
            }

            foreach (var b in coloredblocks)
            {
                print(wall.material.color + " *** " + Player.GetComponent<Renderer>().material.color);
                // If the blue channels differ, the block takes the wall color; if they are equal,
                // it takes a fixed fallback color and the player is flagged to take it too.
                if (wall.material.color.b != Player.GetComponent<Renderer>().material.color.b)
                {
                    b.GetComponent<Renderer>().material.color = wall.material.color;
                    b.GetComponent<Renderer>().material.SetColor(EmissionColor, wall.material.color);
                }
                else
                {
                    b.GetComponent<Renderer>().material.color = new Color(0.54f, 0.58f, 0.54f);
                    b.GetComponent<Renderer>().material.SetColor(EmissionColor, b.GetComponent<Renderer>().material.color);
                    newcolor = true;
                }
                
                if (!JustChangeColor)
                {
                    // With retagging on, the two groups swap roles: these blocks now stop matching
                    // the player's tag.
                    b.tag = "againstplayer";
                }
            }

            if (newcolor)
            {
                Player.GetComponent<Renderer>().material.color = new Color(0.54f, 0.58f, 0.54f);
                    
                Player.GetComponent<Renderer>().material.SetColor(EmissionColor, Player.GetComponent<Renderer>().material.color);
            }
            else
            {
                Player.GetComponent<Renderer>().material.color = wall.material.color;
                
                Player.GetComponent<Renderer>().material.SetColor(EmissionColor, wall.material.color);
            }
            
            
            // The children of the player's first child copy its new color; the player must have at
            // least one child.
            for (int i = 0; i < Player.transform.GetChild(0).childCount; i++)
            {
                Player.transform.GetChild(0).GetChild(i).GetComponent<Renderer>().material.color = Player.GetComponent<Renderer>().material.color;
                Player.transform.GetChild(0).GetChild(i).GetComponent<Renderer>().material.SetColor(EmissionColor, Player.GetComponent<Renderer>().material.color);
            }
            // The Animator is looked up on the parent, so the gate must be a child of the animated
            // object.
            transform.parent.GetComponent<Animator>().Play("CloseTheGate");
            CloseTheGate = true;
        }
    }
}
