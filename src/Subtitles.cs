using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script controls the content of the subtitles screen when dialogue happens between the player and the AI.
/// It displays both the player and AI's responses in their entirety (not in real time).
/// There are two ways the subtitle text can be displayed: 1. via the HUD text object or 2. via the subtitle_regular object which has different formatting
/// </summary>
public class Subtitles: MonoBehaviour
{
   // fields for files and GUI
  /// <summary>
  /// The text data file that contains the dialogue between the player and the AI.
  /// </summary>
   [Header("REFERENCES & SETUPS")]
   [SerializeField] public TextAsset text_asset; 
   [SerializeField] public TextMeshProUGUI subtitle_data;
   [SerializeField] [Multiline] public Text subtitle_regular; //This was a way to give the regular subtitle text formatting (like italics) and is still here in case we want to use it

   // Start is called before the first frame update
   private void Start()
   {

   }

   // Awake is called when the script instance is loaded, used to create a connection between code and in game objects
   private void Awake(){
       // display the endpoint data in the subtitle area
       subtitle_data = GetComponent<TextMeshProUGUI>();
       // Awake replaces both Inspector references with components on this same GameObject, so a
       // label on another object is dropped.
       subtitle_regular = GetComponent<Text>();
       // TextMeshPro wins when both kinds are present; the regular Text is written only if no
       // TextMeshProUGUI exists.
       if (subtitle_data != null){
         subtitle_data.text = text_asset.text;
       }else if(subtitle_regular !=null){
           subtitle_regular.text = text_asset.text;
       }


   }

   // Update is called once per frame
   void Update()
   {
     // Rewriting every frame means any text other code puts on the label is replaced by the
     // asset's text on the next frame.
     if(subtitle_data != null){
         // display the endpoint data in the subtitle area
         subtitle_data.text = text_asset.text;
     }else if(subtitle_regular != null){
         // display the endpoint data in the subtitle area
         subtitle_regular.text = text_asset.text;
     }
   }

}
