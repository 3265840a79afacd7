/*
 * Holds the UI text in a two-dimensional table whose rows follow the LOCALIZATION enum and whose
 * columns follow the LANGUAGE enum, so an entry is found as text[(int)key, (int)mLanguageType].
 * InitLanguage sets mLanguageType from the device language, and unsupported languages get ENGLISH.
 * Adding a text key means adding a LOCALIZATION value and a row at the same position. Adding a
 * language means adding a LANGUAGE value and a column to every row.
 */
using UnityEngine;


public static class LanguageData
{
		/// <summary>
		/// These values are column indexes into ConstLocalization.text and must keep the column
		/// order of every row, e.g. VIETNAM = 4 picks the fifth string and THAI = 6 the last.
		/// </summary>
		public enum LANGUAGE
		{
				KOREA = 0,
				ENGLISH = 1,
				SIMPLIFIED_CHINESE = 2,
				TRADITIONAL_CHINESE = 3,
				VIETNAM = 4,
				INDONESIAN = 5,
				THAI = 6,
		};

		/// <summary>
		/// These values are row indexes into ConstLocalization.text, running without gaps from 0 to
		/// 68 for 69 rows in table order. Inserting a value anywhere but the end shifts every later
		/// key onto the wrong row, e.g. GAMEOVER = 20 currently reads the "GAME OVER" row.
		/// </summary>
		public enum LOCALIZATION
		{
				MaldivesFriend = 0,
				Lifeguard = 1,
				Tourist = 2,
				Navy = 3,
				LesserPanda =4,
				CEO =5,
				Model=6,
				Hero=7,
				KungfuGirl=8,
				BruceLee=9,
				Empty = 10,
				BEST = 11,
				TOTAL =12,
				SCORE = 13,
				LV = 14,
				EXP = 15,
				LOCKED=16,
				WATCHINGADS=17,
				FACEBOOK = 18,
				SHARE = 19,
				GAMEOVER=20,
				LEVELUP = 21,
				UNLOCKED = 22,
				RELAY = 23,
				ONCEMORE = 24,
				FEVER = 25,
				ATTACK = 26,
				MOVE = 27,
				Go = 28,
				MISS = 29,
				OPPS = 30,
				M = 31,
				MaximumScore =32,
				TotalScore=33,
				GameExit =34,
				SafetyGuardAcquisition = 35,
				SafetyGuardLevel2 = 36,
				TouristAcquisition = 37,
				TouristLevel2 = 38,
				NavyAcquisition= 39,
				NavyLevel2=40,
				LesserPandaAcquisition=41,
				LesserPandaLevel2=42,
				BusinessmanAcquisition =43,
				BusinessmanLevel2=44,
				ModelObtaining=45,
				ModelLevel2=46,
				HeroObtaining=47,
				HeroLevel2 =48,
				KungfuGirlAcquisition=49,
				KungfuGirlLevel2 = 50,
				BruceLeeAcquisition = 51,
				BruceLeeLevel2 = 52,
				WriteReview=53,
				ThanksReview=54,
				RemoveAdsLow = 55,
				RemoveAdsHigh = 56,
				SkillTitle_Job = 57,
				SkillTitle_Age = 58,
				SkillTitle_Skill = 59,

				/// <summary>
				/// The skill text rows follow this enum order, not the character order above:
				/// CEO_SkillText is 63 and reads "20% Coin add", LesserPanda_SkillText is 64 and
				/// reads "Use Friends mode item", and Lifeguard_SkillText is 60 and reads "None".
				/// </summary>
				Lifeguard_SkillText = 60,
				Tourist_SkillText = 61,
				Navy_SkillText = 62,
				CEO_SkillText = 63,
				LesserPanda_SkillText = 64,
				Model_SkillText = 65,
				Hero_SkillText = 66,
				KungfuGirl_SkillText = 67,
				BruceLee_SkillText = 68,

		};
			
	 	public static class ConstLocalization
		{
				/// <summary>
				/// A rectangular string[,] must have rows of equal length, so every row needs
				/// exactly seven strings, one per LANGUAGE value, or the code will not compile. In
				/// rows 0 to 52 the KOREA column is a single space, and Korean text appears only
				/// from row 53 on. Strings containing \n are shown on two lines.
				/// </summary>
				public static readonly string[,] text = {	
						{ " ", "Maldives Friend","马尔代夫朋友",   "馬爾代夫朋友" ,          "Maldives Friend" , "Maldives Friend", "Maldives Friend"},
						{ " ", "Lifeguard" , "救生员", "救生員" ,              "Người cứu hộ" , "PenjagaPantai", "ยามชายหาด"},
						{ " ", "Tourist", "旅客",  "旅客" ,                       "Khách du lịch" , "Turis", "นักท่องเที่ยว"},
						{ " ", "Navy", "海军",      "海軍",                         "Lính Hải quân" , "AngkatanLaut", "ทหารเรือ"},
						{ " ", "LesserPanda","雷射熊猫",   "雷射熊貓",               "Gấu bé" , "PandaKecil", "แพนด้า"},
						{ " ", "CEO", "总裁",     "總裁",                         "CEO" , "CEO", "นักธุรกิจ"},
						{ " ", "Model", "模特儿", "模特兒" ,                    "Siêu mẫu" , "Model", "นางแบบ"},
						{ " ", "Hero", "英雄",    "英雄",                         "Người hùng" , "Pahlawan", "ฮีโร่"},
						{ " ", "KungfuGirl", "功夫少女","功夫少女",               "KungfuGirl" , "GadisKungfu", "กังฟูสาว"},
						{ " ", "BruceLee", "李小龙",  "李小龍",                     "Lý Tiểu Long" , "BruceLee", "บรูซลี"},
						{ " ", "Empty", "Empty","Empty",         "Empty" , "Empty", "Empty"},
						{ " ", "BEST", "最好",      "最好",                         "BEST" , "TERBAIK", "ดีที่สุด"},
						{ " ", "TOTAL", "总共",     "總共",                         "TOTAL" , "TOTAL", "ทั้งหมด"},
						{ " ", "SCORE", "分数",     "分數",                         "SCORE" , "SKOR", "คะแนน"},
						{ " ", "LV", "等级",        "等級",                         "LV" , "LV", "LV"},
						{ " ", "EXP", "经验",       "經驗",                         "EXP" , "EXP", "EXP"},
						{ " ", "LOCKED", "锁着",    "鎖著",                         "KHÓA" , "TERKUNCI", "ล็อค"},
						{ " ", "WATCHING ADS", "观看广告",  "觀看廣告",               "XEM QC" , "LIHAT IKLAN", "ดูโฆษณา"},
						{ " ", "FACE BOOK", "FACEBOOK", "FACEBOOK",            "FACEBOOK" , "FACEBOOK", "FACE BOOK"},
						{ " ", "SHARE", "分享",     "分享",                         "SHARE" , "BAGIKAN", "แชร์"},
						{ " ", "GAME OVER", "游戏结束","遊戲結束",                 "GAME OVER" , "GAME OVER", "จบเกม"},
						{ " ", "LEVEL UP", "等级提升", "等級提升",                  "LEVEL UP" , "NAIK LEVEL", "เลเวลอัพ"},
						{ " ", "UNLOCKED", "解锁", "解鎖",                               "MỞ KHÓA" , "TERBUKA", "ปลดล็อค"},
						{ " ", "RELAY", "继续", "繼續",                         "RELAY" , "RELAY", "สืบทอด"},
						{ " ", "Once More", "Once More","Once More",            "Once More" , "Once More", "Once More"},
						{ " ", "FEVER", "FEVER",     "FEVER",                  "FEVER" , "FEVER", "ฟีเวอร์"},
						{ " ", "ATTACK", "攻击",   "攻擊",                     "TẤN CÔNG" , "ATTACK", "โจมตี"},
						{ " ", "Move", "移动",     "移動",                     "DI CHUYỂN" , "JALAN", "เคลื่อนที่"},
						{ " ", "Go", "GO",     "GO",                     "Go" , "Mulai", "ไป"},
						{ " ", "MISS", "失误",     "失誤",                     "TRƯỢT" , "MISS", "พลาด"},
						{ " ", "OPPS", "哎呀",     "哎呀",                     "OPPS" , "OPPS", "อุ๊บสสส"},
						{ " ", "M", "M",     "M",                     "M" , "M", "เมตร"},
						{ " ", "Maximum score", "最高分数",     "最高分數",                     "Kỷ lục" , "Skor Max", "คะแนนสูงสุด"},
						{ " ", "Total score", "总分数",     "總分數",                     "Tổng điểm" , "Skor Total", "คะแนนทั้งหมด"},
						{ " ", "Are you sure you want to quit the game?", "是否结束游戏?",     "確定要退出?",                     "Bạn có chắc chắn muốn bỏ cuộc chơi?" , "Apakah Anda yakin ingin keluar dari permainan?", "ต้องการออกเก มตอนนี้หรือไม่?"},
						{ " ", "Safety guard Acquisition","购买救生员", "購買救生員", "Nhận nhân vật Người cứu hộ", "Mendapatkan PenjagaPantai", "ได้รับยามชายหาด"},
						{ " ", "Safety guard level 2", "救生员 LV 2", "救生員 LV 2", "Người cứu hộ level 2", "PenjagaPantai Lv 2", "ยามชายหาดเลเวล 2"},
						{ " ", "Tourist Acquisition", "购买旅客", "購買旅客", "Nhận Khách du lịch", "Mendapatkan Turis", "ได้รับนักท่องเที่ยว"},
						{ " ", "Tourist level 2","旅客 LV 2", "旅客 LV 2", "Khách du lịch Level 2", "Turis Lv 2", "นักท่องเที่ยวเลเวล 2"},
						{ " ", "Navy Acquisition", "购买海军", "購買海軍", "Nhận Lính Hải quân", "Mendapatkan AngkatanLaut", "ได้รับทหารเรือ"},
						{ " ", "Navy level 2", "海军 LV 2", "海軍 LV 2", "Lính Hải quân Level 2", "AngkatanLaut Lv 2", "ทหารเรือเลเวล 2"},
						{ " ", "LesserPanda Acquisition", "购买雷射熊猫","購買雷射熊貓", "Nhận Gấu bé", "Mendapatkan PandaKecil", "ได้รับแพนด้า"},
						{ " ", "LesserPanda level 2", "雷射熊猫 LV 2", "雷射熊貓 LV 2", "Gấu bé Level 2", "PandaKecil Lv 2", "แพนด้าเลเวล 2"},
						{ " ", "Businessman Acquisition", "购买总裁", "購買總裁", "Nhận CEO", "Mendapatkan CEO", "ได้รับนักธุรกิจ"},
						{ " ", "Businessman level 2", "总裁 LV 2", "總裁 LV 2", "CEO Level 2", "CEO Lv 2", "นักธุรกิจเลเวล 2"},
						{ " ", "Model obtaining","购买模特儿", "購買模特兒", "Nhận Siêu mẫu", "Mendapatkan Model", "ได้รับนางแบบ"},
						{ " ", "Model level 2","模特儿 LV 2   ", "模特兒 LV 2", "Siêu mẫu Level 2", "Model Lv 2", "นางแบบเลเวล 2"},
						{ " ", "Hero obtaining","购买英雄",  "購買英雄", "Nhận Người hùng", "Mendapatkan Pahlawan", "ได้รับฮีโร่"},
						{ " ", "Hero level 2","英雄 LV 2",  "英雄 LV 2", "Người hùng Level 2", "Pahlawan Lv 2", "ฮีโร่เลเวล 2"},
						{ " ", "Kung fu girl Acquisition","购买功夫少女", "購買功夫少女", "Nhận KungfuGirl", "Mendapatkan GadisKungfu", "ได้รับกังฟูสาว"},
						{ " ", "Kung fu girl level 2","功夫少女 LV 2","功夫少女 LV 2", "KungfuGirl Level 2", "GadisKungfu Lv 2", "กังฟูสาวเลเวล 2"},
						{ " ", "BruceLee Acquisition","购买李小龙",  "購買李小龍", "Nhận Lý Tiểu Long", "Mendapatkan BruceLee", "ได้รับบรูซลี"},
						{ " ", "BruceLee level 2","李小龙 LV 2",   "李小龍 LV 2", "Lý Tiểu Long Level 2", "BruceLee Lv 2", "บรูซลีเลเวล 2"},


						{"소중한 리뷰를 남겨주세요.\n행운이 생길지 몰라요","Would you like to\nwrite a review?","写评论？","寫評論？","Viết đánh giá?" , "Tulis ulasan?", "เขียนรีวิว?"},
						{"리뷰 감사합니다.","Thank you for the review","谢谢你的评论","謝謝你的評論","Cảm ơn bạn đã đánh giá" , "Terima kasih atas ulasannya", "ขอบคุณที่รีวิว"},
						{"개발자에게 따뜻한 커피 사주기\n(배너,전면 광고 제거 )","Buy developers Warm coffee\n(Remove banner and ads)","买个温暖的咖啡给开发商\n(撤销广告和广告图)","買個溫暖的咖啡給開發商\n(撤銷廣告和廣告圖)","Mua café Warm\n(Không hiện quảng cáo)", "Beli kopi hangat untuk developer\n(hilangkan banner dan iklan)","ซื้อกาแฟเลี้ยงผมหน่อยสิ\n(เอาโฆษณาบางส่วนออก)"},
						{"배고픈 개발자에게 햄버거 사주기\n(모든 보상 무료, 모든 광고 제거)",
								"Buy hamburgers for hungry developers\n(remove all ads , all rewards free)",
								"买汉堡给饥饿的开发商\n(撤銷所有的廣告,所有的獎勵免費)",
								"買漢堡給飢餓的開發商\n(撤銷所有的廣告,所有的獎勵免費)",
								"Mua Hamburger\n(Không hiện quảng cáo, thêm phần thưởng)", 
								"Beli burger untuk developer yang lapar\n(hilangkan semua iklan, semua hadiah gratis)","ซื้อแฮมเบอเกอร์เลี้ยงผู้พัฒนา\n(เอาโฆษณาทั้งหมดออก)"},
						
						
						{"직업","Job" ,"Job" ,"Job","Job", "Job", "Job"},
						{"나이","Age" ,"Age" ,"Age","Age", "Age", "Age"},
						{"스킬","Skill" ,"Skill" ,"Skill","Skill", "Skill", "Skill"},

						{"없음","None" ,"None" ,"None","None", "None", "None"},
						{"피버시간 증가","FeverTime UP" ,"FeverTime UP" ,"FeverTime UP","FeverTime UP", "FeverTime UP", "FeverTime UP"},
						{"일정 시간 게이지 정지","TimeStop" ,"TimeStop" ,"TimeStop","TimeStop", "TimeStop", "TimeStop"},
						{"획득 코인 20% 추가","20% Coin add" ,"20% Coin add" ,"20% Coin add","20% Coin add", "20% Coin add", "20% Coin add"},

						{"프렌즈 모드 아이템 사용","Use Friends mode item" ,"Use Friends mode item" ,"Use Friends mode item","Use Friends mode item", "Use Friends mode item", "Use Friends mode item"},
						{"부스터 200M","Booster 200M" ,"Booster 200M" ,"Booster 200M","Booster 200M", "Booster 200M", "Booster 200M"},
						{"미스,웁스 1회 방어","Miss,Oops 1 defense" ,"Miss,Oops 1 defense" ,"Miss,Oops 1 defense","Miss,Oops 1 defense", "Miss,Oops 1 defense", "Miss,Oops 1 defense"},
						{"부활 아이템 사용","Use OnceMore item" ,"Use OnceMore item" ,"Use OnceMore item","Use OnceMore item", "Use OnceMore item", "Use OnceMore item"},
						{"부스터 400M","Booster 400M" ,"Booster 400M" ,"Booster 400M","Booster 400M", "Booster 400M", "Booster 400M"},
				};
		}
			
	/// <summary>
	/// As a static enum field it starts at 0, which is KOREA, until InitLanguage assigns it; any
	/// lookup made before then reads the Korean column.
	/// </summary>
	public static LanguageData.LANGUAGE mLanguageType; 


	/// <summary>
	/// Tests the device language against each supported one in turn and stores the first match.
	/// Every other value, including English itself, falls to the final else. Example:
	/// SystemLanguage.Thai gives THAI, so text reads column 6. SystemLanguage.Japanese matches
	/// nothing and gives ENGLISH, column 1.
	/// </summary>
	public static void InitLanguage()
	{



		// Only ChineseSimplified and ChineseTraditional are matched, so a device reporting plain
		// SystemLanguage.Chinese falls through to ENGLISH.
		if (Application.systemLanguage.Equals(SystemLanguage.Korean))
			LanguageData.mLanguageType = LanguageData.LANGUAGE.KOREA;
		else if (Application.systemLanguage.Equals(SystemLanguage.ChineseSimplified))
			LanguageData.mLanguageType = LanguageData.LANGUAGE.SIMPLIFIED_CHINESE;
		else if (Application.systemLanguage.Equals(SystemLanguage.ChineseTraditional))
			LanguageData.mLanguageType = LanguageData.LANGUAGE.TRADITIONAL_CHINESE;
		else if (Application.systemLanguage.Equals(SystemLanguage.Vietnamese))
			LanguageData.mLanguageType = LanguageData.LANGUAGE.VIETNAM;
		else if (Application.systemLanguage.Equals(SystemLanguage.Indonesian))
			LanguageData.mLanguageType = LanguageData.LANGUAGE.INDONESIAN;
		else if (Application.systemLanguage.Equals(SystemLanguage.Thai))
			LanguageData.mLanguageType = LanguageData.LANGUAGE.THAI;
		else
			LanguageData.mLanguageType = LanguageData.LANGUAGE.ENGLISH;

	}

}
