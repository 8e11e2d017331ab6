/*
 * Hooks into Rain World's startup and main menu to rebuild every lizard breed's creature template
 * from per-breed configs. Once the static world is built, InitSW fills the option lists the
 * options menu draws on, registers the options interface and installs the remaining hooks. Each
 * time the main menu is constructed, SetUpLizardTemplates collects all templates descended from
 * the lizard template, records a default config per breed, and loads or creates the user's config
 * into configged. RebreedLizards then writes those configs back into StaticWorld's templates and
 * their relationships. The arrays typeList, templates, defaultConfig and configged share one index
 * per lizard breed, so they are rebuilt together.
 */
using BepInEx;
using CreatureType = CreatureTemplate.Type;
using Menu.Remix.MixedUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using RWCustom;

using static LizardCustomizer.DataManager;
using Menu.Remix;
using static LizardCustomizer.NewLizards;
using static LizardBreeds;
using ListItem = Menu.Remix.MixedUI.ListItem;

namespace LizardCustomizer
{
	[BepInPlugin("com.rainworldgame.lizardcustomizer.plugin", "Lizard Customizer", "3.03")]
	[BepInProcess("RainWorld.exe")]
	public class LizardCustomizer : BaseUnityPlugin
	{
		/// <summary>
		/// Same string as the version in the plugin attribute above; the two are separate literals,
		/// so they change together.
		/// </summary>
		public static string version = "3.03";
		/// <summary>
		/// Set by the first OnModsInit call; later calls only pass through to the game.
		/// </summary>
		private static bool init;
		/// <summary>
		/// Guards InitSW so the lists are built and the hooks added only on the first
		/// InitStaticWorld call; adding an On hook twice would subscribe its handler twice.
		/// </summary>
		private static bool initSW;
		public static List<AddOnLC> addOns = new List<AddOnLC>();
		/// <summary>
		/// Key presses seen while canMInputTimer runs: true for the period key, false for the comma
		/// key, appended in order and not cleared here.
		/// </summary>
		public static List<bool> menuInput = new List<bool>();
		/// <summary>
		/// Seconds left in which Update records those keys; it counts down to 0 and stops there.
		/// </summary>
		public static float canMInputTimer = 0;
		/// <summary>
		/// Becomes true on the first SetUpLizardTemplates call, which tells later calls to keep
		/// earlier defaults.
		/// </summary>
		private static bool startedLizards;
		public static LizardCustomizer mod;

		public void Awake()
		{
			mod = this;
			// Both hooks are added here so they are in place before the game runs its mod and
			// static-world initialisation.
			On.RainWorld.OnModsInit += Init;
			On.StaticWorld.InitStaticWorld += InitSW;
			Debug.Log("Lizard Customizer is Awake.");
		}

		private static void Init(On.RainWorld.orig_OnModsInit orig, RainWorld rw)
		{
			// The game's own initialisation always runs; the flag below only limits the log
			// message to one time.
			orig(rw);

			if (!init)
			{
				init = true;


				Debug.Log("Lizard Customizer is Intilaized.");
			}
		}

		private static void InitSW(On.StaticWorld.orig_InitStaticWorld orig)
		{
			// orig runs first so StaticWorld's templates exist before anything below reads them.
			orig();
			if (initSW)
			{
				return;
			}
			initSW = true;
			// Names of the breeds that ship with the game, kept as strings to compare against
			// template type names.
			vanillaLizards = new List<string>();
			vanillaLizards.Add("PinkLizard");
			vanillaLizards.Add("GreenLizard");
			vanillaLizards.Add("BlueLizard");
			vanillaLizards.Add("YellowLizard");
			vanillaLizards.Add("WhiteLizard");
			vanillaLizards.Add("RedLizard");
			vanillaLizards.Add("BlackLizard");
			vanillaLizards.Add("Salamander");
			vanillaLizards.Add("CyanLizard");
			vanillaLizards.Add("SpitLizard");
			vanillaLizards.Add("EelLizard");
			vanillaLizards.Add("ZoopLizard");
			vanillaLizards.Add("TrainLizard");
			// Each ListItem pairs a display name with an integer value; the two DLC entries are
			// added only when ModManager.DLCShared is on, so the list is shorter without it.
			tongueTypeList = new List<ListItem>();
			tongueTypeList.Add(new ListItem("NoTongue", 0));
			tongueTypeList.Add(new ListItem("CyanTongue", 1));
			tongueTypeList.Add(new ListItem("AxolotlTongue", 2));
			tongueTypeList.Add(new ListItem("BlueTongue", 3));
			tongueTypeList.Add(new ListItem("WhiteTongue", 4));
			if(ModManager.DLCShared)
			{
				tongueTypeList.Add(new ListItem("RedTongue", 5));
				tongueTypeList.Add(new ListItem("ZoopTongue", 6));
			}
			// Values are not contiguous: 1 is skipped, so from the second entry on an item's value
			// and its position differ (AxolotlSkin sits at position 1 with value 2).
			skinTypeList = new List<ListItem>();
			skinTypeList.Add(new ListItem("NormalSkin", 0));
			skinTypeList.Add(new ListItem("AxolotlSkin", 2));
			skinTypeList.Add(new ListItem("LeapSkin", 3));
			skinTypeList.Add(new ListItem("MoleSkin", 4));
			skinTypeList.Add(new ListItem("HeadSkin", 5));
			skinTypeList.Add(new ListItem("ColorSkin", 6));
			if(ModManager.DLCShared)
			{
				skinTypeList.Add(new ListItem("CaramelSkin", 7));
				skinTypeList.Add(new ListItem("ZoopSkin", 8));
			}
	
			// Numbering starts at 1 here, not 0.
			movementTypeList = new List<ListItem>();
			movementTypeList.Add(new ListItem("Floor", 1));
			movementTypeList.Add(new ListItem("Corridor", 2));
			movementTypeList.Add(new ListItem("Climb", 3));
			movementTypeList.Add(new ListItem("Wall", 4));
			movementTypeList.Add(new ListItem("Ceiling", 5));
			movementTypeList.Add(new ListItem("Sand", 6));

			cosmeticsList = new List<ListItem>();
			cosmeticsList.Add(new ListItem("AxolotlGills", 0));
			cosmeticsList.Add(new ListItem("BumpHawk", 1));
			cosmeticsList.Add(new ListItem("LongHeadScales", 2));
			cosmeticsList.Add(new ListItem("LongShoulderScales", 3));
			cosmeticsList.Add(new ListItem("ShortBodyScales", 4));
			cosmeticsList.Add(new ListItem("SpineSpikes", 5));
			cosmeticsList.Add(new ListItem("TailFin", 6));
			cosmeticsList.Add(new ListItem("TailGeckoScales", 7));
			cosmeticsList.Add(new ListItem("TailTuft", 8));
			cosmeticsList.Add(new ListItem("Whiskers", 9));
			cosmeticsList.Add(new ListItem("WingScales", 10));
			if(ModManager.DLCShared)
			{
				cosmeticsList.Add(new ListItem("BodyStripes", 11));
				cosmeticsList.Add(new ListItem("SnowAccumulation", 12));
			}

			// Values run 0 to 11 in list order, so each value is also the item's position.
			relationshipTypeList = new List<ListItem>();
			relationshipTypeList.Add(new ListItem("DoesntTrack", 0));
			relationshipTypeList.Add(new ListItem("Ignores", 1));
			relationshipTypeList.Add(new ListItem("Eats", 2));
			relationshipTypeList.Add(new ListItem("Afraid", 3));
			relationshipTypeList.Add(new ListItem("StayOutOfWay", 4));
			relationshipTypeList.Add(new ListItem("AgressiveRival", 5));
			relationshipTypeList.Add(new ListItem("Attacks", 6));
			relationshipTypeList.Add(new ListItem("Uncomfortable", 7));
			relationshipTypeList.Add(new ListItem("Antagonizes", 8));
			relationshipTypeList.Add(new ListItem("PlaysWith", 9));
			relationshipTypeList.Add(new ListItem("SocialDependent", 10));
			relationshipTypeList.Add(new ListItem("Pack", 11));

			GetAllPacks();

			// A single placeholder entry; SetUpLizardTemplates replaces the whole list with one
			// item per lizard breed.
			typeList = new List<ListItem>();
			typeList.Add(new ListItem("PinkLizard", 0));

			MachineConnector.SetRegisteredOI("lizardcustomizer", new LizardCustomizerOI());
			// DSSSpriteColor indexes configged, which is filled by SetUpLizardTemplates when
			// MainMenuCtor runs.
			On.CreatureSymbol.ColorOfCreature += DSSSpriteColor;
			On.Menu.MainMenu.ctor += MainMenuCtor;
			
			NewLizards.ApplyHooks();
			Sandbox.Apply();
			LizardHooks.Apply();
		}

		public void Update()
		{
			if (canMInputTimer > 0)
			{
				// The timer drops by Time.deltaTime each frame and is clamped at 0; a key still
				// counts on the frame that reaches 0, e.g. 0.05 s left and a 0.1 s frame gives 0
				// but that frame's press is recorded.
				canMInputTimer = Mathf.Max(canMInputTimer - Time.deltaTime, 0);
				if (Input.GetKeyDown(KeyCode.Period))
				{
					menuInput.Add(true);
				}
				if (Input.GetKeyDown(KeyCode.Comma))
				{
					menuInput.Add(false);
				}
			}
		}

		private static void MainMenuCtor(On.Menu.MainMenu.orig_ctor orig, Menu.MainMenu self, ProcessManager manager, bool showRegionSpecificBkg)
		{
			// When the flag is set, the arena setup is dropped before the menu is built and the
			// flag is cleared, so this happens once per request.
			if(arenaSetupReset)
			{
				manager.arenaSetup = null;
				arenaSetupReset = false;
			}
			orig(self, manager, showRegionSpecificBkg);
			// Runs after the game's constructor on every main-menu construction, so templates and
			// configs are rebuilt each time the menu is built.
			SetUpLizardTemplates();
		}

		private static Color DSSSpriteColor(On.CreatureSymbol.orig_ColorOfCreature orig, IconSymbol.IconSymbolData iconData)
		{
			// Only overridden lizard breeds get the configured standardColor; a matching breed
			// with dontOverride set, and any non-lizard creature, fall through to the game's
			// colour.
			for (int l = 0; l < StaticWorld.creatureTemplates.Length; l++)
			{
				if (StaticWorld.creatureTemplates[l].type == iconData.critType && StaticWorld.creatureTemplates[l].ancestor != null && StaticWorld.creatureTemplates[l].ancestor.type == CreatureType.LizardTemplate)
				{
					int index = IndexOfType(StaticWorld.creatureTemplates[l].type);
					if (!configged[index].dontOverride)
					{
						// The colour comes from the template's breedParameters, which
						// RebreedLizards replaces with ParamsFromConfig's result for overridden
						// breeds.
						return (StaticWorld.GetCreatureTemplate(iconData.critType).breedParameters as LizardBreedParams).standardColor;
					}
				}
			}
			return orig(iconData);
		}

		public static void SetUpLizardTemplates()
		{
			bool firstGo = !startedLizards;
			startedLizards = true;
			// Called before the count below, so any templates it adds to StaticWorld are counted
			// with the rest.
			NewLizards.CreateNewLizards();
			// A breed is any template whose ancestor is the lizard template; this count sizes the
			// four per-breed arrays.
			int lizardCount = 0;
			for (int m = 0; m < StaticWorld.creatureTemplates.Length; m++)
			{
				if (StaticWorld.creatureTemplates[m].ancestor != null && StaticWorld.creatureTemplates[m].ancestor.type == CreatureType.LizardTemplate)
				{
					lizardCount++;
				}
			}
			// On later calls, defaults of breeds not in newLizards are kept here before
			// defaultConfig is reallocated; their breedParameters may already have been replaced
			// by RebreedLizards, so rebuilding from parameters would take customised values as
			// defaults.
			List<LizardConfig> previousDefaults = new List<LizardConfig>();
			if (!firstGo)
			{
				for (int j = 0; j < defaultConfig.Length; j++)
				{
					bool found = false;
					for (int k = 0; k < newLizards.Count; k++)
					{
						if(defaultConfig[j].templateName == newLizards[k].name)
						{
							found = true;
							break;
						}
					}
					if(!found)
					{
						previousDefaults.Add(defaultConfig[j]);
					}
				}
			}



			typeList = new List<ListItem>();
			// Index i of typeList, templates, defaultConfig and configged all refer to the same
			// breed, in StaticWorld order; e.g. if PinkLizard is the first lizard template found,
			// each array holds it at 0.
			defaultConfig = new LizardConfig[lizardCount];
			templates = new CreatureTemplate[lizardCount];
			configged = new LizardConfig[lizardCount];
			lizardCount = 0;
			for (int l = 0; l < StaticWorld.creatureTemplates.Length; l++)
			{
				if (StaticWorld.creatureTemplates[l].ancestor != null && StaticWorld.creatureTemplates[l].ancestor.type == CreatureType.LizardTemplate)
				{
					if (StaticWorld.creatureTemplates[l].type == CreatureType.PinkLizard)
					{
						pinkTemplate = StaticWorld.creatureTemplates[l];
					}
					// blueTemplate is kept for RebreedLizards, which uses it as the pathing
					// ancestor of leaping breeds.
					if (StaticWorld.creatureTemplates[l].type == CreatureType.BlueLizard)
					{
						blueTemplate = StaticWorld.creatureTemplates[l];
					}
					if (StaticWorld.creatureTemplates[l].type == CreatureType.GreenLizard)
					{
						greenTemplate = StaticWorld.creatureTemplates[l];
					}
					typeList.Add(new ListItem(StaticWorld.creatureTemplates[l].type.ToString(), lizardCount));
					templates[lizardCount] = StaticWorld.creatureTemplates[l];
					bool notNewLizard = true;
					for (int k = 0; k < newLizards.Count; k++)
					{
						if (newLizards[k].name == StaticWorld.creatureTemplates[l].type.ToString())
						{
							// Breeds listed in newLizards take their default from the config file
							// under their own filePath instead of from parameters.
							defaultConfig[lizardCount] = LoadLizardConfig(newLizards[k].name, newLizards[k].filePath + "/");
							notNewLizard = false;
							break;
						}
					}
					if (notNewLizard)
					{
						defaultConfig[lizardCount] = ConfigFromParams(StaticWorld.creatureTemplates[l].breedParameters as LizardBreedParams, StaticWorld.creatureTemplates[l]);
						// A default kept from an earlier call, matched by templateName, replaces
						// the one just built.
						if(!firstGo)
						{
							for (int k = 0; k < previousDefaults.Count; k++)
							{
								if(defaultConfig[lizardCount].templateName == previousDefaults[k].templateName)
								{
									defaultConfig[lizardCount] = previousDefaults[k];
									break;
								}
							}
						}
					}
					lizardCount++;
				}
			}
			for (int j = 0; j < templates.Length; j++)
			{
				string typeName = templates[j].type.ToString();
				bool notNewLizard = true;
				for (int k = 0; k < newLizards.Count; k++)
				{
					if (newLizards[k].name == templates[j].type.ToString())
					{
						notNewLizard = false;
						break;
					}
				}
				if(notNewLizard)
				{
					// Game breeds write their default to the DefaultLizards folder under the
					// game's root folder on every call.
					SaveLizardConfig(typeName, defaultConfig[j], RWCustom.Custom.RootFolderDirectory() + "/LizardCustomizer/DefaultLizards/", true);
				}
				// With no saved config under the empty folder argument, the default is written
				// there and configged starts from the breed's current parameters or the new
				// breed's own file; otherwise the saved config is loaded.
				if (!SaveExists(typeName, ""))
				{
					SaveLizardConfig(typeName, defaultConfig[j], "", true);
					if (notNewLizard)
					{
						configged[j] = ConfigFromParams(templates[j].breedParameters as LizardBreedParams, templates[j]);
					}
					else
					{
						for (int k = 0; k < newLizards.Count; k++)
						{
							if (newLizards[k].name == templates[j].type.ToString())
							{
								configged[j] = LoadLizardConfig(newLizards[k].name, newLizards[k].filePath + "/");
								break;
							}
						}
					}
				}
				else
				{
					configged[j] = LoadLizardConfig(typeName, "");
				}
			}
			// RebreedLizards indexes configged for every lizard template, so it runs only after
			// all entries are filled.
			RebreedLizards();
			return;
		}

		public static void RebreedLizards()
		{
			// Passed as the ancestor argument to every BreedTemplate call below.
			CreatureTemplate lizardT = null;
			int m = 0;
			while (m < StaticWorld.creatureTemplates.Length)
			{
				if (StaticWorld.creatureTemplates[m].type == CreatureType.LizardTemplate)
				{
					lizardT = StaticWorld.creatureTemplates[m];
					break;
				}
				m++;
			}
			// The breeds left to the game are rebuilt from the lizard template first, with no
			// overrides, which drops any earlier customisation; the overridden breeds then write
			// both directions of their relationships, so none is lost to a later rebuild.
			for (int n = 0; n < StaticWorld.creatureTemplates.Length; n++)
			{
				if (StaticWorld.creatureTemplates[n].ancestor != null && StaticWorld.creatureTemplates[n].ancestor.type == CreatureType.LizardTemplate && configged[IndexOfType(StaticWorld.creatureTemplates[n].type)].dontOverride)
				{
					StaticWorld.creatureTemplates[n] = LizardBreeds.BreedTemplate(StaticWorld.creatureTemplates[n].type, lizardT, null, null, null);
				}
			}
			int l = 0;
			while (l < StaticWorld.creatureTemplates.Length)
			{
				if (StaticWorld.creatureTemplates[l].ancestor != null && StaticWorld.creatureTemplates[l].ancestor.type == CreatureType.LizardTemplate)
				{
					int index = IndexOfType(StaticWorld.creatureTemplates[l].type);
					if (!configged[index].dontOverride)
					{
						// For a breed from newLizards, its file is reloaded on each call unless
						// overrideNewLizard is set, so changes to its configged entry only last
						// while that flag is on.
						for (int k = 0; k < newLizards.Count; k++)
						{
							if (newLizards[k].name == StaticWorld.creatureTemplates[l].type.ToString())
							{
								if (!configged[index].overrideNewLizard)
								{
									configged[index] = LoadLizardConfig(newLizards[k].name, newLizards[k].filePath + "/");
								}
								break;
							}
						}
						LizardBreedParams lizardBreedParams = ParamsFromConfig(configged[index], StaticWorld.creatureTemplates[l]);
						StaticWorld.creatureTemplates[l].breedParameters = lizardBreedParams;
						// Damage resistance is twice the configured toughness, e.g. toughness 1.5
						// gives 3; stun resistance is copied as is.
						StaticWorld.creatureTemplates[l].baseDamageResistance = lizardBreedParams.toughness * 2f;
						StaticWorld.creatureTemplates[l].baseStunResistance = lizardBreedParams.stunToughness;
						// A fresh game-built template, used only as the source of pathing and
						// water values when the config doesn't turn them on; it is not stored in
						// StaticWorld.
						CreatureTemplate gameTemplate = LizardBreeds.BreedTemplate(StaticWorld.creatureTemplates[l].type, lizardT, null, null, null);
						if (configged[index].leap)
						{
							// Leaping breeds stop using their own pre-baked paths and take the
							// blue lizard template as their pathing ancestor.
							StaticWorld.creatureTemplates[l].doPreBakedPathing = false;
							StaticWorld.creatureTemplates[l].preBakedPathingAncestor = blueTemplate;
						}
						else
						{
							// Otherwise the breed's own pathing, as the game builds it, comes back.
							StaticWorld.creatureTemplates[l].doPreBakedPathing = gameTemplate.doPreBakedPathing;
							StaticWorld.creatureTemplates[l].preBakedPathingAncestor = gameTemplate.preBakedPathingAncestor;
						}
						if (configged[index].swim)
						{
							StaticWorld.creatureTemplates[l].waterRelationship = CreatureTemplate.WaterRelationship.Amphibious;
						}
						else
						{
							StaticWorld.creatureTemplates[l].waterRelationship = gameTemplate.waterRelationship;
						}


						// Collects every template whose type name the config doesn't list,
						// including this breed's own type if it isn't listed.
						List<int> otherCritterList = new List<int>();
						for (int j = 0; j < StaticWorld.creatureTemplates.Length; j++)
						{
							bool notInConfig = true;
							for (int i = 0; i < configged[index].relationshipWithType.Length; i++)
							{
								if (StaticWorld.creatureTemplates[j].type.ToString() == configged[index].relationshipWithType[i])
								{
									notInConfig = false;
									break;
								}
							}
							if (notInConfig)
							{
								otherCritterList.Add(j);
							}
						}
						// The config's entries come first and the unlisted creatures follow,
						// taking their current values in both directions from the templates; e.g.
						// a config listing 3 types, all present among 60 templates, gives 3 + 57 =
						// 60 entries.
						int listLength = configged[index].relationshipWithType.Length + otherCritterList.Count;

						string[] relationshipWithType = new string[listLength];
						int[] relationshipMeToItType = new int[listLength];
						float[] relationshipMeToItIntensity = new float[listLength];
						int[] relationshipItToMeType = new int[listLength];
						float[] relationshipItToMeIntensity = new float[listLength];

						for (int j = 0; j < configged[index].relationshipWithType.Length; j++)
						{
							relationshipWithType[j] = configged[index].relationshipWithType[j];
							relationshipMeToItType[j] = configged[index].relationshipMeToItType[j];
							relationshipMeToItIntensity[j] = configged[index].relationshipMeToItIntensity[j];
							relationshipItToMeType[j] = configged[index].relationshipItToMeType[j];
							relationshipItToMeIntensity[j] = configged[index].relationshipItToMeIntensity[j];
						}
						int startInd = configged[index].relationshipWithType.Length;
						for (int j = 0; j < otherCritterList.Count; j++)
						{
							relationshipWithType[startInd] = StaticWorld.creatureTemplates[otherCritterList[j]].type.ToString();
							relationshipMeToItType[startInd] = (int)StaticWorld.creatureTemplates[l].relationships[otherCritterList[j]].type;
							relationshipMeToItIntensity[startInd] = StaticWorld.creatureTemplates[l].relationships[otherCritterList[j]].intensity;
							relationshipItToMeType[startInd] = (int)StaticWorld.creatureTemplates[otherCritterList[j]].relationships[l].type;
							relationshipItToMeIntensity[startInd] = StaticWorld.creatureTemplates[otherCritterList[j]].relationships[l].intensity;
							startInd++;
						}
						
						// The widened arrays go back into configged, so the breed's config now has
						// an entry for every template.
						configged[index].relationshipWithType = relationshipWithType;
						configged[index].relationshipMeToItType = relationshipMeToItType;
						configged[index].relationshipMeToItIntensity = relationshipMeToItIntensity;
						configged[index].relationshipItToMeType = relationshipItToMeType;
						configged[index].relationshipItToMeIntensity = relationshipItToMeIntensity;

						// For each template, the first config entry with its type name sets both
						// directions: this breed toward it and it toward this breed. A stored type
						// is an index into the Relationship.Type entries, whose name builds the
						// type; listed names with no template stay in the config but are never
						// applied.
						for (int j = 0; j < StaticWorld.creatureTemplates.Length; j++)
						{
							for (int i = 0; i < configged[index].relationshipWithType.Length; i++)
							{
								if ((configged[index].relationshipWithType[i]) == StaticWorld.creatureTemplates[j].type.ToString())
								{
									StaticWorld.creatureTemplates[l].relationships[j].type = new CreatureTemplate.Relationship.Type(CreatureTemplate.Relationship.Type.values.entries[configged[index].relationshipMeToItType[i]], false);
									StaticWorld.creatureTemplates[l].relationships[j].intensity = configged[index].relationshipMeToItIntensity[i];
									StaticWorld.creatureTemplates[j].relationships[l].type = new CreatureTemplate.Relationship.Type(CreatureTemplate.Relationship.Type.values.entries[configged[index].relationshipItToMeType[i]], false);
									StaticWorld.creatureTemplates[j].relationships[l].intensity = configged[index].relationshipItToMeIntensity[i];
									break;
								}
							}
						}
					}
				}
				l++;
			}
			return;
		}

		public static OptionInterface LoadOI()
		{
			// Returns a new instance on each call, separate from the one registered in InitSW.
			return new LizardCustomizerOI();
		}
	}
}
