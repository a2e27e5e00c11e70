/// <summary>
/// Loads tab-separated text tables from Resources under config/ into lookup structures, and serves
/// localized strings through a shared instance created on first use. beginIniLocalTable or
/// reloadLocalConfigs runs iniLocalTables, which builds the setup, effect, character, sound and
/// language tables in that order, each through getElements, and only then notifies the stored
/// delegate. getElements turns a file into rows of tab-split cells after skipping header lines, and
/// each ini method maps fixed column positions onto its table. getLanFoStr reads multiLan, so a
/// load must have run first. getDicFromConfig and getWeightPairArray parse comma-and-colon number
/// lists from cell text.
/// </summary>
internal class Config : NSObject {
	
	public NSMutableDictionary setupTable;
	
	public NSMutableDictionary effectDicTable;
	
	public NSMutableDictionary shopNameDic;
	
	public NSMutableDictionary shopPurchaseIdentifierAndShopDic;
	
	public NSMutableArray shopItems;
	
	public NSMutableArray shopCharacters;
	
	public NSMutableArray shopScenes;
	
	public NSMutableDictionary sceneTable;
	
	public NSMutableArray sounds;
	
	public NSMutableDictionary soundsNameDic;
	
	public System.Collections.Generic.List<BeanCharaDetail> charaInfos;

    /// <summary>
    /// Maps each language to a table of text id to translated text; it is rebuilt from scratch on
    /// every load, so earlier entries are dropped.
    /// </summary>
    public System.Collections.Generic.Dictionary<Languge, System.Collections.Generic.Dictionary<string, string>> multiLan; 
    
	/// <summary>
	/// Rebuilds every table without calling the delegate, even if one was stored by an earlier
	/// call.
	/// </summary>
	public void  reloadLocalConfigs(){

		iniLocalTables(false);
	}
	
	/// <summary>
	/// Keeps the delegate for later and loads all tables; a null delegate loads without any
	/// callback, and a non-null one is called before this returns.
	/// </summary>
	public void  beginIniLocalTable(InitialTablesFinishMessageDelegate delegate_l){

		@delegate = delegate_l;
		iniLocalTables(delegate_l != null);
	}
	
	
	private InitialTablesFinishMessageDelegate @delegate;
	
	/// <summary>
	/// tableInitialFinish fires only after all five tables are built; an exception from any loader,
	/// such as a missing file or a bad number, stops the chain and the callback never fires.
	/// </summary>
	private void  iniLocalTables(bool willCallDelegate){

		iniSetupTable();
		iniEffectTable();
		iniCharTable();
		iniSoundTable();
        iniLanguageTable();

		if(willCallDelegate){
			@delegate.tableInitialFinish(this);
		}
	}


    /// <summary>
    /// getElements skips one line here, so row 0 is the language header row and later rows are
    /// entries: cell 0 is the text id and cell j the text in one language.
    /// </summary>
    private void iniLanguageTable(){

        NSMutableArray languageTable = getElements("lan.txt", 1);
        multiLan = new System.Collections.Generic.Dictionary<Languge, System.Collections.Generic.Dictionary<string, string>>();
        multiLan.Add(Languge.Chinese, new System.Collections.Generic.Dictionary<string, string>());
        multiLan.Add(Languge.English, new System.Collections.Generic.Dictionary<string, string>());
        multiLan.Add(Languge.Japanese, new System.Collections.Generic.Dictionary<string, string>());
        multiLan.Add(Languge.Spanish, new System.Collections.Generic.Dictionary<string, string>());
        multiLan.Add(Languge.French, new System.Collections.Generic.Dictionary<string, string>());
        multiLan.Add(Languge.TraditionalChinese, new System.Collections.Generic.Dictionary<string, string>());
        multiLan.Add(Languge.Korean, new System.Collections.Generic.Dictionary<string, string>());

        NSMutableArray lan = (NSMutableArray)languageTable.objectAtIndex(0);

        for (int i=1; i<JWExtensions.count(languageTable); i++){

            NSMutableArray general = (NSMutableArray)languageTable.objectAtIndex(i);

            string outId = (string)general.objectAtIndex(0);

            // The column count comes from the header row, so each entry row needs at least that
            // many cells.
            for (int j=1; j<JWExtensions.count(lan); j++) {

                // Column 1 and any column past 7 fall through to English; for example, j=3 picks
                // Japanese. A header with more than eight columns would Add a second English value
                // for the same id, which Dictionary.Add rejects with an exception, as it also does
                // for a repeated id.
                Languge lg = Languge.English;

                if (j == 2){

                    lg = Languge.Chinese;

                } else if (j == 3){

                    lg = Languge.Japanese;

                } else if (j == 4){

                    lg = Languge.Spanish;

                } else if (j == 5){

                    lg = Languge.French;

                } else if (j == 6){

                    lg = Languge.TraditionalChinese;

                }else if (j == 7){
                    
                    lg = Languge.Korean;
                    
                }

                string inId = (string)lan.objectAtIndex(j);

                System.Collections.Generic.Dictionary<string, string> dic = multiLan[lg];

                dic.Add(outId, (string)general.objectAtIndex(j));

            }

        }
    }
	
	/// <summary>
	/// Skips two header lines; cell 0 is the key and cell 1 is the value, stored as its raw string.
	/// </summary>
	private void  iniSetupTable(){

		NSMutableArray setup = getElements("setup.txt", 2);
		setupTable = NSMutableDictionary.alloc().init();
		for (int i = 0; i <= JWExtensions.count(setup) - 1; i++) {
			NSMutableArray line = (NSMutableArray)setup.objectAtIndex(i);
			string key = (string)line.objectAtIndex(0);
			setupTable.setObject_forKey(line.objectAtIndex(1), key);
		}

	}
	/// <summary>
	/// Cell 0 is not read; cells 1 to 5 fill one entry each, kept in file order. int.Parse and
	/// float.Parse throw on text that is not a number, which aborts the whole load.
	/// </summary>
	private void  iniCharTable(){

		NSMutableArray character = getElements("character.txt", 2);

        charaInfos = new System.Collections.Generic.List<BeanCharaDetail>();

		for (int i = 0; i <= JWExtensions.count(character) - 1; i++) {
			NSMutableArray line = (NSMutableArray)character.objectAtIndex(i);

			BeanCharaDetail beanChara = new BeanCharaDetail();
			beanChara.fileName = (string)line.objectAtIndex(1);
			beanChara.charaName = (string)line.objectAtIndex(2);
			beanChara.buyType =(eCBuyType)( int.Parse((string)line.objectAtIndex(3)));
			beanChara.colstLevel = int.Parse((string)line.objectAtIndex(4));
			beanChara.discount = float.Parse((string)line.objectAtIndex(5));
             

            charaInfos.Add(beanChara);
		}

	}
	/// <summary>
	/// Entries are keyed by the id text as read, while id_ holds the same id converted to int.
	/// </summary>
	private void  iniEffectTable(){

		NSMutableArray effects = getElements("effects.txt", 2);
		effectDicTable = NSMutableDictionary.alloc().init();
		for (int i = 0; i <= JWExtensions.count(effects) - 1; i++) {
			NSMutableArray line = (NSMutableArray)effects.objectAtIndex(i);
			BeanEffect effect = BeanEffect.alloc().init();
			string id_l = (string)line.objectAtIndex(0);
			effect.id_ = JWExtensions.intValue(id_l);
			effect.plists = (string)line.objectAtIndex(1);
			effect.scales = (string)line.objectAtIndex(2);
			effect.xShifts = (string)line.objectAtIndex(3);
			effect.yShifts = (string)line.objectAtIndex(4);
			effectDicTable.setValue_forKey(effect, id_l);
		}

	}

	/// <summary>
	/// Parses text like "3:10,5:20" into a dictionary mapping NSNumber 3 to 10 and 5 to 20: the
	/// left number of each pair is the key and the right one the value.
	/// </summary>
	public NSMutableDictionary getDicFromConfig(object configO){

		
		string config = (string)configO;
		NSMutableDictionary tempDic = NSMutableDictionary.alloc().init();
		NSMutableArray arrSub = JWExtensions.componentsSeparatedByString(config, ",");
		foreach (string tmp in arrSub){
			NSMutableArray pair = JWExtensions.componentsSeparatedByString(tmp, ":");
			tempDic.setObject_forKey(NSNumber.numberWithInt(JWExtensions.intValue(pair.objectAtIndex(1))), NSNumber.numberWithInt(JWExtensions.intValue(pair.objectAtIndex(0))));
		}
		return tempDic;
	}

	/// <summary>
	/// Uses the same format as getDicFromConfig but keeps the pairs in order as a list of one-entry
	/// dictionaries: "1:30,2:70" gives [{1:30}, {2:70}].
	/// </summary>
	public NSMutableArray getWeightPairArray(object paraO){

		string para = (string)paraO;

		NSMutableArray arrayWithDic = NSMutableArray.alloc().init();

		NSMutableArray arrSub = JWExtensions.componentsSeparatedByString(para, ",");
		foreach (string tmp in arrSub){
			NSMutableArray pair = JWExtensions.componentsSeparatedByString(tmp, ":");
			// Any piece without a colon, such as the "2" in "1:30,2", makes the whole result null
			// rather than a partial list.
			if (pair.count < 2) {
				return null;
			}
			int killNum = JWExtensions.intValue(pair.objectAtIndex(0));//killNum:weight
			int weight = JWExtensions.intValue(pair.objectAtIndex(1));
			NSMutableDictionary orderDic = NSMutableDictionary.alloc().init();
			orderDic.setObject_forKey(NSNumber.numberWithInt(weight), NSNumber.numberWithInt(killNum));
			arrayWithDic.addObject(orderDic);
		}
		return arrayWithDic;
	}
	
	/// <summary>
	/// Cells 0 to 6 fill one entry; sounds keeps file order, while soundsNameDic indexes the same
	/// objects by name.
	/// </summary>
	private void  iniSoundTable(){
		NSMutableArray table = getElements("sound.txt", 2);
		sounds = NSMutableArray.alloc().init();
		soundsNameDic = NSMutableDictionary.alloc().init();
		for (int i = 0; i <= JWExtensions.count(table) - 1; i++) {
			NSMutableArray line = (NSMutableArray)table.objectAtIndex(i);
			BeanSound sound = BeanSound.alloc().init();
			string id_l = (string)line.objectAtIndex(0);
			sound.id_ = JWExtensions.intValue(id_l);
			sound.name = (string)line.objectAtIndex(1);
			sound.type = JWExtensions.intValue(line.objectAtIndex(2));
			sound.file = (string)line.objectAtIndex(3);
			sound.volumn = JWExtensions.floatValue(line.objectAtIndex(4));
			sound.loop = JWExtensions.intValue(line.objectAtIndex(5));
			sound.cacheSize = JWExtensions.intValue(line.objectAtIndex(6));
			sounds.addObject(sound);
			soundsNameDic.setObject_forKey(sound, sound.name);
		}
	}

	/// <summary>
	/// Treats the cell text "0" as no value and returns null; any other text comes back unchanged.
	/// </summary>
	private string getRightAniName(string str){

		if (JWExtensions.isEqualToString(str, "0")) {
			return null;
		} else {
			return str;
		}
	}
	
	/// <summary>
	/// Resolves the file from Resources as config/ plus the name without its extension; a missing
	/// asset leaves binFile null, so binFile.text throws.
	/// </summary>
	private NSMutableArray getElements(string fileName , int beingLineNumber){

		UnityEngine.TextAsset binFile = UnityEngine.Resources.Load<UnityEngine.TextAsset>("config/" + ZENNEMEXUtils.removeFileType(fileName));


		NSMutableArray lineArray = JWExtensions.componentsSeparatedByString(binFile.text, "\r\n");
		// Tries Windows line ends first, then Unix, then old Mac; one piece or fewer means that
		// separator did not occur.
		if (lineArray.count <= 1){
			lineArray = JWExtensions.componentsSeparatedByString(binFile.text, "\n");
		}
		
		if (lineArray.count <= 1){
			lineArray = JWExtensions.componentsSeparatedByString(binFile.text, "\r");
		}
		
		int lineNumber = 0;
		NSMutableArray elements = NSMutableArray.alloc().init();
		
		foreach (string _line  in lineArray) {
			lineNumber++;
			if (lineNumber <= beingLineNumber) {
				continue;
			}
			
			
			NSMutableArray items = JWExtensions.componentsSeparatedByString(_line, "\t");
			elements.addObject(items);
			
		}
		return elements;
	}



    /// <summary>
    /// Looks up str as a text id in the current language and returns the id itself when it is
    /// unknown; literal backslash-n pairs then become real line breaks. It throws if no load has
    /// built multiLan yet, or if the current language is not one of its seven keys.
    /// </summary>
    public static string getLanFoStr(string str)
    {

        string s;
        if (getInstance().multiLan[GameLauncher.getLangugeName()].ContainsKey(str))
        {

            s = getInstance().multiLan[GameLauncher.getLangugeName()][str];

        }
        else
        {

            s = str;

        }

        s = s.Replace("\\n",System.Environment.NewLine);
    
        return s;
    
	}
	
	/// <summary>
	/// Creates the shared instance on the first call; later calls return the same object, whose
	/// tables stay empty until a load runs.
	/// </summary>
	public static Config getInstance() {

		if (INSTANCE == null)
		{

			INSTANCE = alloc().init();

		}
          
		return INSTANCE;
	}
	
	private static Config INSTANCE = null;
	
	public static Config alloc() {

		return new Config();
	}
	
	private Config init()
	{
		return this;
	}
}
