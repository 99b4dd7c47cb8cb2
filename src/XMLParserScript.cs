/*
 * Fills the scene's interface text from a localization XML file by walking it once and copying
 * element contents into SpriteText labels, quality-setting strings, popup speakers and tip
 * holders. Start loads the file, then an outer read loop looks for section opening tags and hands
 * each matching section to an inner loop whose switch maps element names to targets. The three
 * mode flags choose the sections: Instructions in every mode except tips mode, MenuMode only in
 * menu mode, and Popups, loadingTips and endScreen only outside menu mode. Every target reached in
 * the active mode, except the tip targets checked in place, must be assigned in the Inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XMLParserScript : MonoBehaviour 
{
	//Attach this script to the Main Camera to set the language for the game
	private string text;
	
	/// <summary>
	/// When true, the MenuMode section is read and the Popups, loadingTips and endScreen sections
	/// are skipped entirely.
	/// </summary>
	public bool MenuMode;
	/// <summary>
	/// Splits the popup speakers: pop1 and pop2 are applied only when true, pop3 to pop5 only when
	/// false; when true it also keeps the endScreen section from being read.
	/// </summary>
	public bool OutsideMode;
	/// <summary>
	/// When true, only the loadingTips section can be read, and only if MenuMode is false; the
	/// quality settings are then not reapplied at the end.
	/// </summary>
	public bool TipsMode;

	
	// LOCALIZATIONS
	// Loader Screen
	public SpriteText loading;
	
	// Title Screen
	public SpriteText streaming;
	public SpriteText start;
	
	// Prepare
	public SpriteText upperTitle_mission;
	public SpriteText upperTitle_paused;
	public SpriteText missionHead;
	public SpriteText missionBody;
	public SpriteText menu_resume;
	public SpriteText menu_map;
	public SpriteText menu_controls;
	public SpriteText menu_settings;
	public SpriteText menu_restart;
	public SpriteText lowerTitleMenu;
	public SpriteText previous;
	public SpriteText next;
	
	// Loading
	public SpriteText loaderTip;
	
	// Controls
	public SpriteText moveHead;
	public SpriteText moveBody;
	public SpriteText dir_w;
	public SpriteText dir_a;
	public SpriteText dir_s;
	public SpriteText dir_d;
	public SpriteText shootHead;
	public SpriteText shootBody;
	public SpriteText crouchHead;
	public SpriteText crouchBody;
	public SpriteText button_c;
	public SpriteText sprintHead;
	public SpriteText sprintBody;
	public SpriteText button_shift;
	public SpriteText flamethrower;
	public SpriteText FNFAL;	//Machine Gun
	public SpriteText magnum;	//Pistol
	public SpriteText grenadeLauncher;
	public SpriteText axe;
	
	// Map
	public SpriteText mapBody;
	public SpriteText mapKey_ent;
	public SpriteText mapKey_yourLoc;
	public SpriteText mapKey_dest;
	
	// Settings - Quality
	public SpriteText qualityTitle;
	public SpriteText q_poor;
	public SpriteText q_low;
	public SpriteText q_simple;
	public SpriteText q_good;
	public SpriteText q_beautiful;
	public SpriteText q_ultra;
	
	// Settings -  Texture Quality
	public SpriteText t_cc;
	public SpriteText t_va;
	public SpriteText t_bf;
	public SpriteText t_ce;
	public SpriteText t_aa;
	
	// Settings - Sound
	public SpriteText soundTitle;
	public SpriteText soundOff;
	public SpriteText soundOn;
	
	// Mission Popups
	public SpriteText gameMenu;
	public SpriteText incoming_msg;
	public string pop1;
	public string pop2;
	public string pop3;
	public string pop4;
	public string pop5;
	
	// Loading Tips
	public SpriteText t1;
	public SpriteText t2;
	public SpriteText t3;
	public SpriteText t4;
	public SpriteText t5;
	public SpriteText t6;
	public SpriteText t7;
	
	// End Screen
	public SpriteText lossText;
	public SpriteText winText;
	public SpriteText btn_share;
	public SpriteText btn_replay;
	public SpriteText shareLinkFail;
	public SpriteText shareLinkWin;
	
	// Scripts
	public GameQualitySettings _QualitySettings;
	/// <summary>
	/// Each speaker receives one popup string into whatHeSays, and OutsideMode decides which of
	/// them are filled.
	/// </summary>
	public HagridSaysJS _hagridIntro;
	public HagridSaysJS _hagridReady;
	public HagridSaysJS _hagrid1;
	public HagridSaysJS _hagrid2;
	public HagridSaysJS _hagrid3;
	/// <summary>
	/// Receives tips t1 to t7 into its text0 to text6 fields, so the field index is one lower than
	/// the tag number, e.g. tag t3 fills text2.
	/// </summary>
	public randomTipJS _randomTipJS;
	
	// GameObjects
	public GameObject mainCam;
	public GameObject randomTip;
	
	/// <summary>
	/// Runs as a coroutine, so no label is touched until the file load has finished.
	/// </summary>
	public IEnumerator Start(){
		// The file is read from an XML folder under Application.dataPath, so it has to be shipped
		// at that path relative to the data folder.
		string url = Application.dataPath + "/XML/localization_XML.xml";
		WWW www = new WWW(url);
		yield return www;
		
	    TinyXmlReader reader = new TinyXmlReader(www.data);
	    // Advances one tag at a time; each section block below tests the current tag, and its
	    // inner loop reads that section's elements before the outer loop continues.
	    while (reader.Read())
	    {
	        // Sections are recognised only on their opening tag, so a closing tag with the same
	        // name does not start another pass.
	        if (reader.tagName == "Instructions" && reader.isOpeningTag && !TipsMode)
	        {
	            // Reads the children of Instructions for as long as Read with the section name
	            // returns true.
	            while (reader.Read("Instructions"))
	            {
	                // Skips closing tags, so each case acts only on an element's opening tag.
	                if (reader.isOpeningTag)
	                {
	                    switch (reader.tagName)
	                    {
	                        // Missions
	                        case "missionHead": missionHead.Text = reader.content; break;
	                        case "missionBody": missionBody.Text = reader.content; break;
	                        
	                        case "previous": previous.Text = reader.content; break;					
	                        case "next": next.Text = reader.content; break;
							
							// Loading Tip
							case "loaderTip": loaderTip.Text = reader.content; break;
							
	                        // Controls
	                        case "moveHead": moveHead.Text = reader.content; break;
	                        case "moveBody": moveBody.Text = reader.content; break;
	                        
	                        case "dir_w": dir_w.Text = reader.content; break;
	                        case "dir_a": dir_a.Text = reader.content; break;
	                        case "dir_s": dir_s.Text = reader.content; break;
	                        case "dir_d": dir_d.Text = reader.content; break;
	                        
	                        case "shootHead": shootHead.Text = reader.content; break;
	                        case "shootBody": shootBody.Text = reader.content; break;
	                        case "crouchHead": crouchHead.Text = reader.content; break;
	                        case "crouchBody": crouchBody.Text = reader.content; break;
	                        
	                        case "button_c": button_c.Text = reader.content; break;
	                        
	                        case "sprintHead": sprintHead.Text = reader.content; break;
	                        case "sprintBody": sprintBody.Text = reader.content; break;
	                        
	                        case "button_shift": button_shift.Text = reader.content; break;
	                        
	                        case "flamethrower": flamethrower.Text = reader.content; break;	//Flame Thrower
	                        case "FNFAL": FNFAL.Text = reader.content; break;			//Machine Gun
	                        case "magnum": magnum.Text = reader.content; break;		//Pistol
	                        case "grenadeLauncher": grenadeLauncher.Text = reader.content; break;
	                        case "axe": axe.Text = reader.content; break;
	                        
	                        // Map
	                        case "mapBody": mapBody.Text = reader.content; break;
	                        
	                        case "mapKey_ent": mapKey_ent.Text = reader.content; break;
	                        case "mapKey_yourLoc": mapKey_yourLoc.Text = reader.content; break;
	                        case "mapKey_dest": mapKey_dest.Text = reader.content; break;
	                        
	                        // Settings - Quality
	                        case "qualityTitle": qualityTitle.Text = reader.content; break;
							
							// The six quality names go into string fields of the quality settings
							// script instead of labels; reApplyFromXML is called only after the
							// whole file has been parsed.
							case "q_poor": _QualitySettings.poor = reader.content; break;
							case "q_low": _QualitySettings.low = reader.content; break;
							
	                        case "q_simple": _QualitySettings.simple = reader.content; break;
	                        case "q_good": _QualitySettings.good = reader.content; break;
	                        case "q_beautiful": _QualitySettings.beautiful = reader.content; break;
	                        case "q_ultra": _QualitySettings.ultra = reader.content; break;
	                        
	                        // Settings - Texture Quality
	                        case "t_cc": 	t_cc.Text = reader.content; break;
	                        case "t_va": 	t_va.Text = reader.content; break;
	                        case "t_bf": 	t_bf.Text = reader.content; break;
	                        case "t_ce": 	t_ce.Text = reader.content; break;
	                        case "t_aa": 	t_aa.Text = reader.content; break;
	                        
	                        // Settings - Sound
	                        case "soundTitle": soundTitle.Text = reader.content; break;
	                        
	                        // Element names without a case are passed over without error, so extra
	                        // entries in the file change nothing.
	                        default: break;
	                    }
	                }
	            }
	        }
	        
	        // In menu mode only this section is read after Instructions; everything in the else
	        // branch, including tips and the end screen, is never read in a menu scene.
	        if(MenuMode){
	        	if (reader.tagName == "MenuMode" && reader.isOpeningTag && !TipsMode)
		        {
		            while (reader.Read("MenuMode"))
		            {
		                switch (reader.tagName)
		                {
		                    case "streaming": streaming.Text = reader.content; break;
		                    case "lowerTitleMenu": lowerTitleMenu.Text = reader.content; break;
		                    case "start": start.Text = reader.content; break;
		                    case "upperTitle_mission": upperTitle_mission.Text = reader.content; break;
		                    
		                    default: break;
		                }
		            }
		        }
	        }else{
	        	// Outside menu mode, the pause menu labels come from GameMode; like the other
	        	// sections, it is skipped in tips mode.
	        	if (reader.tagName == "GameMode" && reader.isOpeningTag && !TipsMode)
		        {
		            while (reader.Read("GameMode"))
		            {
		                switch (reader.tagName)
		                {
		                    case "upperTitle_paused": upperTitle_paused.Text = reader.content; break;
		                    case "menu_resume": menu_resume.Text = reader.content; break;
		                    case "menu_map": menu_map.Text = reader.content; break;
		                    case "menu_controls": menu_controls.Text = reader.content; break;
		                    case "menu_settings": menu_settings.Text = reader.content; break;
		                    case "menu_restart": menu_restart.Text = reader.content; break;
		                    case "gameMenu": gameMenu.Text = reader.content; break;
		                    
		                    default: break;
		                }
		            }
		        }
		        
		        if (reader.tagName == "Popups" && reader.isOpeningTag && !TipsMode)
		        {
		            while (reader.Read("Popups"))
		            {
		                if (reader.isOpeningTag)
		                {
		                    switch (reader.tagName)
		                    {
		                        case "incoming_msg": incoming_msg.Text = reader.content; break;
		                        // pop1 and pop2 fill the intro and ready speakers only when
		                        // OutsideMode is true, pop3 to pop5 fill the three numbered
		                        // speakers only when it is false, and incoming_msg is set in both
		                        // cases.
		                        case "pop1": if(OutsideMode){_hagridIntro.whatHeSays = reader.content;} break;
		                        case "pop2": if(OutsideMode){_hagridReady.whatHeSays = reader.content;} break;
		                        case "pop3": if(!OutsideMode){_hagrid1.whatHeSays = reader.content;} break;
		                        case "pop4": if(!OutsideMode){_hagrid2.whatHeSays = reader.content;} break;
		                        case "pop5": if(!OutsideMode){_hagrid3.whatHeSays = reader.content;} break;
		                        
		                        default: break;
		                    }
		                }
		            }
		        }
		        
		        // Loading Tips
		        if (reader.tagName == "loadingTips" && reader.isOpeningTag && TipsMode)
		        {
		            // Reached only when TipsMode is true and MenuMode is false, which is the one
		            // case where the Instructions section is skipped.
		            while (reader.Read("loadingTips"))
		            {
		                switch (reader.tagName)
		                {
		                    // The Unity object checks let a tips scene leave loading or
		                    // _randomTipJS unassigned; their tags are then skipped.
		                    case "loading":	{if(loading){loading.Text = reader.content;} break;}
		                    case "t1":		{if(_randomTipJS){_randomTipJS.text0 = reader.content;} break;}
		                    case "t2":		{if(_randomTipJS){_randomTipJS.text1 = reader.content;} break;}
		                    case "t3":		{if(_randomTipJS){_randomTipJS.text2 = reader.content;} break;}
		                    case "t4":		{if(_randomTipJS){_randomTipJS.text3 = reader.content;} break;}
		                    case "t5":		{if(_randomTipJS){_randomTipJS.text4 = reader.content;} break;} 
		                    case "t6":		{if(_randomTipJS){_randomTipJS.text5 = reader.content;} break;}
		                    case "t7":		{if(_randomTipJS){_randomTipJS.text6 = reader.content;} break;}
		                    
		                    default: break;
		                }
		                
		            	// Both objects are switched on again for every element read here, so they
		            	// are activated only once at least one element of loadingTips has been
		            	// read.
		            	randomTip.active = true;
		            	mainCam.active = true;
		            }
		        }
		        
		        // End Screen
		        if (reader.tagName == "endScreen" && reader.isOpeningTag && !OutsideMode && !TipsMode)
		        {
		            // Read only when none of the three mode flags is set, since OutsideMode and
		            // TipsMode are tested here and MenuMode excludes this branch.
		            while (reader.Read("endScreen"))
		            {
		                switch (reader.tagName)
		                {
		                    case "lossText": lossText.Text = reader.content; break;
		                    case "winText": winText.Text = reader.content; break;
		                    case "btn_share": btn_share.Text = reader.content; break;
		                    case "btn_replay": btn_replay.Text = reader.content; break;
		                    
		                    default: break;
		                }
		            }
		        }
	        }
	    }
	     
		// Runs once after the outer loop ends, so it sees every quality string set above; tips
		// scenes skip it, so _QualitySettings may be left unassigned there.
		if(!TipsMode){_QualitySettings.reApplyFromXML();}
	}
}
