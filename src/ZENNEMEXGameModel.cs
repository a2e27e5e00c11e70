/*
 * Stores player progress and settings in Unity PlayerPrefs under the constant key names below,
 * each prefixed with a version string before use. Every read and write goes through
 * getKeyWithVersion, so changing keyVersion or setting forceKeyVersion points the whole model at a
 * different set of saved entries. Write methods save to disk right away through persistManually. A
 * single shared instance comes from getInstance.
 */
using UnityEngine;


	public class ZENNEMEXGameModel
	{
		/// <summary>
		/// Each constant is a key name passed as str to the get and change methods, which add the
		/// version prefix; changing a value loses access to whatever was saved under the old one.
		/// </summary>
		public const string kDataName_StarNumberPerChapter_PerLevelPrefix = "KDIelfnet";
		public const string kNewPlayerGiftBuyState = "J*gjiof3f3#FH345>,";
		public const string kNewPlayerGiftHasShowed = "JOjf09j3fjoiFn,.FJji";
		public const string kDataName_StepNumberPerLevel_PerChapterPrefix = "__kDa_setu234gde";
		public const string kDataName_UnlockedLevelPrefix = "(JUVJN*#$YyPSAR#Yg34";
		public const string kDataName_UnlockedChapterPrefix = "FEJ)(JOI#DFSFD,.J@SL";
		public const string kisNoadsPuchased = "fajw9084jioadjflg";
		public const string kDataName_EnergyLeft = "kDatJF9FKF9ASeft";
		public const string kDataName_NextEngery30SLeft = "kDataNasdff32d32aMN,ime";
		public const string kDataName_Next10MEngeryTime = "kJ *F#j mcc,,q32.kq3fjhgw";
		public const string kDataName_RMBFullEngeryTime= "kfj8-fjij4g5/.w,m)*&(";
		public const string kHaveBrokenAnEggBefore= "feji2j9h8-0iypou";
		public const string kIsShowedRandomGiftGuide = "I(FE#0930i9f309";

		public const string kDataName_GemNumber = "U(F*jjj3jo3j(&*Y&F";
		public const string kDataName_UnlockedItemInChapterPrifix = "FJ(*OIJ#HHGS";
		public const string kDataName_UnlockedItemNamePrefix = ")(FEIKY&*Y#JFEF";
		public const string kDataName_ItemInBagNamePrefix = "(*UFJ#LKMOS*UYGWQgdg";
		public const string kDataName_LevelGiftStatePrefix = ")fj0fjk)(UFJO#$)(USDFf";
		public const string kDataName_ChapterGemLevelStatePrefix = "JJH(349f9jh8(*&YF(h";
		public const string kDataName_HasShowedStarGuide = "9u8fUFU(*)$EKJS)J*()F#";
		public const string kDataName_MoneyPurchasedProductIDPrefix = "J(FJOILSKJGFYUT^&RG^&GB";
		public const string kTotalAdsWathedToUnlockCharacter = "J*FSD9jhj9Ffnua*HJ(FQ#dfgb";
		public const string kDataName_Config_isMusicOff = "U(*FG(HJHIU#$NJIOBSIYFG^*&Y";
		public const string kDataName_Config_isSoundOff = "9hafh99#$(*YHh98";
		public const string kDataName_Config_isLowGraphicOn = "HJ(FH(*&f43hbuiu*&SYF";
		public const string kDataName_IsHomeGuideShowed = "_DNfsef23fnm,8%(DKH_";
		public const string kDataName_LastShareTime = "(YU*Fu983jjf398YUF*(df";
		public const string kDataName_ShareGiftGiven = "hjf(Y#(U*JOIJfoisjf(*";
		public const string kDataName_BreakByGemTime = "kDataasfef45jkzxvcxdiven";
		public const string kDataName_Rated = "F(u8f43983ji29(*D";

		public const string kHaveCharacterNameKeyPrefix = "asdfas wfv3";
        public const string kHaveShowedBuyEnergyUIBefore = "asdfesseffe2345g5";
		public const string kDataName_ShopNoticePrefix_ = "ufu83*DUF(*F$#JJOISWI&*";
		public const string kDataName_FirstScore100 = "FUuj39832yu8(*UF&YSGDGCXV";
		public const string kProductID_NoAds = "FU*(joi3(&Y*FHIU43nfy7";
		public const string kProductID_Continue = "F*(u8j0)(U$#)(FGKJSDF";
		public const string kALLStoryFirstPartFinised = "9U8F928U(*doji#*";
		public const string kAllShowedCharacterBuyUIPrefix = "u(fu(*u*(#jhui(U983U98U8(u*y#fA";
		public const string kIsGameBeginAniPlayed = "f*(U38U9IJOGLK.XNB98H";
		public const string kIsSaveRecovered = "fuckyouahahahStupid";
		public const string kChosenCharacterNameKey = "FA943OIJa.Z()*OIWE4";

		public const string kStarUnlockChapter_PreFix = "KZXFBKV873Y4RJUNFIGVADfdg43";

		public const string kIsGraphicChangedByUser = "kAPjFI5tgOEnefo293h";
		public const string kIsFirstBuy = "fawf98h,j,h45zx";

		/// <summary>
		/// When set, it replaces keyVersion as the prefix for every key read or written afterwards.
		/// </summary>
		public string forceKeyVersion;
		private NSMutableDictionary dataChangeHandlers;
		private NSMutableArray fullDataListeners;
		/// <summary>
		/// Adds data to the stored value, and a missing key counts as 0: with nothing stored,
		/// adding 5 saves 5, and with 5 stored, adding -2 saves 3.
		/// </summary>
		public void  changeIntData_ByIntValue(string str, int data){

			int old = getIntData(str);
			changeData_intValue(str, old + data);
		}

		/// <summary>
		/// Writes and saves at once, so each call costs a disk write.
		/// </summary>
		public void  changeData_intValue(string str, int data){
			PlayerPrefs.SetInt(getKeyWithVersion(str), data);
			persistManually();
		}
		
		/// <summary>
		/// The value is stored as text rather than as a PlayerPrefs float, and getDoubleData parses
		/// it back; the text follows the current culture's number format on both sides.
		/// </summary>
		public void  changeData_doubleValue(string str, double data){

			changeData_Stringdata(str, "" + data);
		}
		
		/// <summary>
		/// Checks the prefixed key, so entries saved under another version prefix do not count.
		/// </summary>
		public bool  containsKey(string str){

            return PlayerPrefs.HasKey(getKeyWithVersion(str));
		}
		
		public int  getIntData(string str){
            // GetInt returns 0 for a missing key.
            return PlayerPrefs.GetInt(getKeyWithVersion(str));
		}
		
		/// <summary>
		/// Missing or empty text gives 0.0; any other text that is not a number makes double.Parse
		/// throw.
		/// </summary>
		public double  getDoubleData(string str){

			string re = getStringData(str);
			if (re == null) {
				return 0.0;
			}
			return double.Parse(re);
		
		}
		
		/// <summary>
		/// PlayerPrefs.GetString gives an empty string for a missing key, so a missing key and a
		/// stored empty string both come back as null.
		/// </summary>
		public string  getStringData(string str){

			string re = PlayerPrefs.GetString(getKeyWithVersion(str));
            if (JWExtensions.isEqualToString(re, string.Empty)){
                return null;
			} else {
				return re;
			}
		}
		
		public void  changeData_Stringdata(string strbase, string data){

            PlayerPrefs.SetString(getKeyWithVersion(strbase), data);
            persistManually();
		}

		/// <summary>
		/// This is the default prefix: while forceKeyVersion is null, getKeyWithVersion("x") gives
		/// "R106_x".
		/// </summary>
		private string keyVersion = "R106_";
		
		private string getKeyWithVersion(string key){

			if (forceKeyVersion != null) {
				return forceKeyVersion + key;
			} else {
				return keyVersion + key;
			}

		}

		/// <summary>
		/// Flushes all pending PlayerPrefs changes to disk, not only the last one.
		/// </summary>
		public void  persistManually(){

            PlayerPrefs.Save();
		
		}
		
		private static ZENNEMEXGameModel INSTANCE = null;
		
		/// <summary>
		/// Creates the instance on the first call; alloc and init are private, so this is the only
		/// way to get one.
		/// </summary>
		public static ZENNEMEXGameModel getInstance() {
			if (INSTANCE == null) {
				INSTANCE = alloc().init();
			}
			return INSTANCE;
		}
		
		private static ZENNEMEXGameModel alloc() {
			return new ZENNEMEXGameModel();
		}
		
		private ZENNEMEXGameModel init()
		{

                if (this != null) {

                dataChangeHandlers = NSMutableDictionary.alloc().init();
                fullDataListeners = NSMutableArray.alloc().init();

            }
            return this;

        }
	}
