/*
 * Enums that name the numeric codes this sample exchanges with the device SDK: connection states,
 * button and event codes, setting values, device kinds and change-notification categories. Most
 * setting enums reserve 250 as UnSupport, outside their normal small range, so a setting a device
 * lacks can still be held in a field. A class field of one of these types with no initializer
 * starts at 0, which is the first real value (for example OnOffSetting.Off or EditFlag.Allowed),
 * not UnSupport. Several enums give one value two names, so ToString on such a value may return
 * either name; compare by value.
 */
using System;

using HRESULT = System.UInt32;
using olyparam = olydvmgr.COLDMOlympusDeviceParam;
using olyinfo = olydvmgr.COLDMOlympusDeviceInfo;

namespace DeviceManagerSDK_Sample
{
	/// <summary>
	/// 機器接続ステータス
	/// </summary>
	public enum DeviceStatus
	{
		/// <summary>
		/// Implicit numbering gives Ready 0, Busy 1 and NoConnect 2.
		/// </summary>
		Ready,
		Busy,
		NoConnect
	}


	/// <summary>
	/// ボタン情報取得イベント
	/// </summary>
	public enum ButtonNotifyButtonKind
	{
		/// <summary>
		/// Button codes are ButtonMessageBase plus an offset, so ButtonPlay is 1527 + 2 = 1529 and
		/// ButtonFootSwitchTop is 1527 + 31 = 1558. Offsets 1 to 20 line up with the ButtonID
		/// numbers, but from 21 on they differ: ButtonPriority is offset 21 while ButtonID.MouseL
		/// is 21.
		/// </summary>
		StatusNotify = 1524,

		// Button Message Base
		ButtonMessageBase = 1527,
		ButtonStop = (ButtonMessageBase + 1),
		ButtonPlay = (ButtonMessageBase + 2),
		ButtonRew = (ButtonMessageBase + 3),
		ButtonFF = (ButtonMessageBase + 4),
		ButtonRec = (ButtonMessageBase + 5),
		ButtonErase = (ButtonMessageBase + 6),
		ButtonIndex = (ButtonMessageBase + 7),
		ButtonMenu = (ButtonMessageBase + 8),
		ButtonFolder = (ButtonMessageBase + 9),
		ButtonDisplay = (ButtonMessageBase + 10),
		ButtonNew = (ButtonMessageBase + 11),
		ButtonRev = (ButtonMessageBase + 12),
		ButtonVolumeDown = (ButtonMessageBase + 13),
		ButtonVolumeUp = (ButtonMessageBase + 14),
		ButtonFuncA = (ButtonMessageBase + 15),
		ButtonFuncB = (ButtonMessageBase + 16),
		ButtonFootSwitchRew = (ButtonMessageBase + 17),
		ButtonFootSwitchListen = (ButtonMessageBase + 18),
		ButtonFootSwitchFF = (ButtonMessageBase + 19),
		ButtonFuncC = (ButtonMessageBase + 20),
		ButtonPriority = (ButtonMessageBase + 21),
		ButtonInsert = (ButtonMessageBase + 22),
		ButtonMouseL = (ButtonMessageBase + 23),
		ButtonMouseR = (ButtonMessageBase + 24),
		ButtonMouseW = (ButtonMessageBase + 25),
		ButtonApplication = (ButtonMessageBase + 26),
		ButtonFuncD = (ButtonMessageBase + 27),
		ButtonFuncE = (ButtonMessageBase + 28),
		ButtonBarcode = (ButtonMessageBase + 29),
		ButtonMute = (ButtonMessageBase + 30),
		ButtonFootSwitchTop = (ButtonMessageBase + 31)
	};

	/// <summary>
	/// ボタン情報取得イベント
	/// </summary>
	public enum ButtonNotifyEventKind
	{
		/// <summary>
		/// PushButton shares 1 with StartNotify and None shares 0 with EndNotify, so the same
		/// number means a button action or a notify start/end depending on which message carries
		/// it.
		/// </summary>
		None = 0,
		PushButton = 1,
		ReleaseButton = 2,
		StartNotify = 1,
		EndNotify = 0
	}

	/// <summary>
	/// ボタン名称コード
	/// </summary>
	public enum ButtonID
	{
		/// <summary>
		/// StartID and EndID alias Stop (1) and MouseR (22), bounding the contiguous range 1 to 22;
		/// UnSupport at 250 lies outside that range, so a loop from StartID to EndID never reaches
		/// it.
		/// </summary>
		UnSupport = 250,
		StartID = 1,
		Stop = 1,
		Play = 2,
		Rew = 3,
		Ff = 4,
		Rec = 5,
		Erase = 6,
		Index = 7,
		Memu = 8,
		Folder = 9,
		Display = 10,
		New = 11,
		Rev = 12,
		VolumeDown = 13,
		VolumeUp = 14,
		CustomA = 15,
		CustomB = 16,
		FootSwitchR = 17,
		FootSwitchC = 18,
		FootSwitchL = 19,
		CustomC = 20,
		MouseL = 21,
		MouseR = 22,
		EndID = 22
	}
	
	/// <summary>
	/// 設定の有無設定
	/// </summary>
	public enum OnOffSetting
	{
		UnSupport = 250,
		Off = 0,
		On = 1
	}

	/// <summary>
	/// ビープ音
	/// </summary>
	public enum BeepSound : uint
	{
		UnSupport = 250,
		OFF = 0,
		Volume1 = 1,
		Volume2 = 2,
		Volume3 = 3
	}

	/// <summary>
	/// LED表示
	/// </summary>
	public enum DrLEDColor : uint
	{
		UnSupport = 250,
		Red = 0,
		Green = 1,
		Blue = 2
	}

	/// <summary>
	/// LED状態
	/// </summary>
	public enum DrLEDSwitchStatus : uint
	{
		UnSupport = 250,
		Off = 0,
		BlinkSlow = 1,
		BlinkQuick = 2,
		On = 3
	}

	/// <summary>
	/// スライドスイッチタイプ
	/// </summary>
	public enum SliderType
	{
		/// <summary>
		/// Old is 0, so an unset SliderType field reads as Old.
		/// </summary>
		Old = 0,
		New = 1
	}

	/// <summary>
	/// ボタンの種類
	/// </summary>
	public enum ButtonType
	{
		UnKnown = 250,
		/// <summary>
		/// The member shares its enum's name, so it must be written ButtonType.ButtonType.
		/// </summary>
		ButtonType = 0,
		SliderType = 1
	}

	/// <summary>
	/// REC ボタンの機能設定
	/// </summary>
	public enum RecButtonMode
	{
		UnSupport = 250,
		RecStop = 0,
		Toggle = 1
	}

	/// <summary>
	/// ファンクション毎のボタン設定
	/// </summary>
	public enum FunctionID
	{
		UnSupport = 250,
		InsertREC = 8,
		Rev = 9,
		Play = 10,
		FF = 11,
		Start_Pause = 12,
		Stop = 13,
		New = 14,
		REW = 15,
		VolumeDown = 16,
		VolumeUp = 17,
		Mute = 18,
		MouseL = 40,
		MouseR = 41,
		MouseW = 42,
		BarcodeRead = 45,
		Application = 50,
		Func_A = 51,
		Func_B = 52,
		Func_C = 53,
		Func_D = 54,
		Func_E = 55
	}

	public enum AudioRecSense : int
	{
		UnSupport = 250,
		Dictation = 0,
		Conference = 1,
		Variable = 2,
		VoiceRecognition = 3
	};

	/// <summary>
	/// バーコードリード可否設定
	/// </summary>
	public enum BarcodeOption
	{
		UnSupport = 250,
		All = 0,
		Individual = 1
	};
	
	/// <summary>
	/// Bits combine, e.g. Error | Recording = 0x21. UnSupport is 250 (0xFA), whose bits include
	/// PreEnd, TimeNotification, Notification and Recording, so HasFlag on an UnSupport value
	/// reports those; compare with UnSupport first.
	/// </summary>
	[FlagsAttribute()]
	public enum BeepEventType
	{
		UnSupport = 250,
		Error = 0x0001,
		PreEnd = 0x0002,
		ButtonOperation = 0x0004,
		TimeNotification = 0x0008,
		Notification = 0x0010,
		Recording = 0x0020
	};


	/// <summary>
	/// 音声分割記号
	/// </summary>
	public enum VoiceSeparator
	{
		/// <summary>
		/// FullStop is 0 and Comma is 1 by implicit numbering.
		/// </summary>
		FullStop,
		Comma
	};

	public enum EditFlag
	{
		UnSupport = 250,
		/// <summary>
		/// Allowed is 0, so an uninitialized EditFlag field permits the action.
		/// </summary>
		Allowed = 0,
		Denied = 1
	}

	/// <summary>
	/// 有効/無効設定
	/// </summary>
	public enum EnableSetting
	{
		UnSupport = 250,
		Enable = 0,
		Disable = 1
	}

	/// <summary>
	/// 言語
	/// </summary>
	public enum LanguageSetting
	{
		/// <summary>
		/// Members without a value continue from the one before: USEnglish is 101, GermanCH 201,
		/// SpanishIberian 202 and SpanishXlatin 203.
		/// </summary>
		UnSupport = 250,
		Japanese = 0,
		UKEnglish = 100,
		USEnglish,
		GermanDE = 200,
		GermanCH,
		SpanishIberian,
		SpanishXlatin,
		JapaneseHiragana = 210
	}

	/// <summary>
	/// Each language is one bit, English 1 up to Russian 64, so a set of languages can be ORed into
	/// one int; without the Flags attribute ToString shows such combinations as a number.
	/// </summary>
	public enum SuppotLanguage
	{
		English = 1,
		Japanese = (1 << 1),
		French = (1 << 2),
		Spanish = (1 << 3),
		Italian = (1 << 4),
		German = (1 << 5),
		Russian = (1 << 6),
	}


	/// <summary>
	/// 日付形式
	/// </summary>
	public enum DateFormat
	{
		UnSupport = 250,
		ymd = 0,
		mdy = 1,
		dmy = 2
	}

	/// <summary>
	/// 時刻形式
	/// </summary>
	public enum TimeFormat
	{
		UnSupport = 250,
		Hour12 = 0,
		Hour24 = 1
	}

	/// <summary>
	/// USBモード
	/// </summary>
	public enum SetModeKind
	{
		/// <summary>
		/// Two numbering schemes share this enum. Mass_Storage, USB_Audio_Class and
		/// USB_Audio_Class_MSC are 0, 1, 2, and they coincide with NoSetting, Storage and HIDAudio;
		/// Audio 4 and Composite 8 are single bits. A stored 1 therefore reads as either
		/// USB_Audio_Class or Storage.
		/// </summary>
		UnSupport = 250,
		Mass_Storage = 0,
		USB_Audio_Class,
		USB_Audio_Class_MSC,
		NoSetting = 0x00,
		Storage = 0x01,
		HIDAudio = 0x02,
		Audio = 0x04,
		Composite = 0x08
	}

	/// <summary>
	/// スリープモード
	/// </summary>
	public enum SleepMode
	{
		/// <summary>
		/// Implicit numbering gives Min5 0, Min15 1, Min30 2 and Off 3.
		/// </summary>
		UnSupport = 250,
		Min5 = 0,
		Min15,
		Min30,
		Off
	}

	/// <summary>
	/// オートダウンロード
	/// </summary>
	public enum AutoDownloadSetting
	{
		UnSupport = 250,
		Disable = 0,                                           
		PC
	}

	/// <summary>
	/// PowerSaveTimer
	/// </summary>
	public enum PowerSaveTimer : int
	{
		UnSupport = 250,
		Min1 = 0,
		Min2,
		Min5
	}

	/// <summary>
	/// 外部マイク入力
	/// </summary>
	public enum ExternalMicrophone : int
	{
		UnSupport = 250,
		Normal = 0,
		LowCut
	}

	/// <summary>
	/// アラーム音
	/// </summary>
	public enum AlarmSoundKind : int
	{
		Sound1 = 0,
		Sound2,
		Sound3
	}

	/// <summary>
	/// 再生モード
	/// </summary>
	public enum PlayMode : int
	{
		UnSupport = 250,
		Normal = 0,
		TimeScale,
		PitchFast,
		Endless,
		Intelligent
	}

	/// <summary>
	/// 再生スピードのモード
	/// </summary>
	public enum PlaySpeedMode : int
	{
		UnSupport = 250,
		NormalAndCustum = 0,
		NormalOnly,
		CustumOnly,
		SlowAndFast
	}

	/// <summary>
	/// 再生スロースピード
	/// </summary>
	public enum PlaySpeed : int
	{
		/// <summary>
		/// The speeds step down by 99 from 0: MinusTwoHundred_Hudred is -99,
		/// MinusThreeHundred_Hundred is -198, and so on to MinusNineHundred_Hundred at -792.
		/// Min_Max_Position is -792 - 99 = -891.
		/// </summary>
		UnSupport = 250,
		MinusOne_Hundred = 0,
		MinusTwoHundred_Hudred = (MinusOne_Hundred - 99),
		MinusThreeHundred_Hundred = (MinusOne_Hundred - (99 * 2)),
		MinusFourHundred_Hundred = (MinusOne_Hundred - (99 * 3)),
		MinusFiveHundred_Hundred = (MinusOne_Hundred - (99 * 4)),
		MinusSixHundred_Hundred = (MinusOne_Hundred - (99 * 5)),
		MinusSevenHundred_Hundred = (MinusOne_Hundred - (99 * 6)),
		MinusEightHundred_Hundred = (MinusOne_Hundred - (99 * 7)),
		MinusNineHundred_Hundred = (MinusOne_Hundred - (99 * 8)),
		Min_Max_Position = (MinusNineHundred_Hundred - 99)
	}

	/// <summary>
	/// 音声ガイダンス音量
	/// </summary>
	public enum VoiceGuidVolume
	{
		/// <summary>
		/// No member after UnSupport has an explicit value, so numbering continues from 250: Level1
		/// is 251, Level2 252, Level3 253 and Level4 254. None of the levels is 0, so an
		/// uninitialized field holds a value that matches no member.
		/// </summary>
		UnSupport = 250,
		Level1,
		Level2,
		Level3,
		Level4
	}

	/// <summary>
	/// 再生スキップ間隔
	/// </summary>
	public enum RewMode
	{
		/// <summary>
		/// Second, Time and Pattern are 0 to 2; IRSkip jumps to 10.
		/// </summary>
		UnSupport = 250,
		Second = 0,
		Time,
		Pattern,
		IRSkip = 10
	}

	/// <summary>
	/// スキップ間隔
	/// </summary>
	public enum SkipInterval
	{
		UnSupport = 250,
		Sec1_5 = 0,
		Min1,
		Min2,
		Min3,
		Min5,
		Min10,
		Min20,
		Min30
	}

	/// <summary>
	/// ノイズキャンセル設定
	/// </summary>
	public enum NoiseCancelMode
	{
		UnSupport = 250, 
		Off = 0,
		LV1 = 1,
		LV2 = 2
	}

	/// <summary>
	/// 音声フィルタ設定
	/// </summary>
	public enum VoiceFilter
	{
		UnSupport = 250,
		Off = 0,
		Low,
		Middle,
		High
	}

	/// <summary>
	/// 録音フォーマット
	/// </summary>
	public enum RecMode : int
	{
		UnSupport = 250,
		LP = 0,
		SP = 1,
		HQ = 2,
		SHQ = 3,
		HiFi = 4,
		MP3
	}



	/// <summary>
	/// 録音感度
	/// </summary>
	public enum RecSensitivity : int
	{
		UnSupport = 250,
		High = 0,
		Mid,
		Low
	}

	/// <summary>
	/// DVM
	/// </summary>
	public enum DVMSetting : int
	{
		Off = 0,
		Low = 1,
		High = 2
	}

	/// <summary>
	/// PLAY/STOP時LCD表示設定
	/// </summary>
	public enum DispModePlay : int
	{
		UnSupport = 250,
		PlaybackTime = 0,
		SeekBar = 1,
		FileLength = 2,
		FileName = 3,
		TagInfo = 4,
		RecDate = 5,
		RecTime = 6,
		RecDateTime = 7,
		Comment = 8,
		RemainingRecordingTime = 9,
		Worktype = 10,
		TIME = 11,
		DownPlaybackTime = 128,
		DownSeekBar = 129,
		DownFileLength = 130,
		DownFileName = 131,
		DownTagInfo = 132,
		DownRecDate = 133,
		DownRecTime = 134,
		DownRecDateTime = 135,
		DownComment = 136,
		DownRemainingRecordingTime = 137,
		DownWorktype = 138,
		DownTIME = 139
	}

	/// <summary>
	/// REC/STOP時LCD表示設定
	/// </summary>
	public enum DispModeRec : int
	{
		UnSupport = 250,
		LevelMeter = 0,
		MemoryBar,
		RecordingTime,
		RemainingRecordingTime
	}

	/// <summary>
	/// バックライト点灯時間
	/// </summary>
	public enum LightingTimeSetting : int
	{
		UnSupport = 250,
		Off = 0,
		On = 1
	}

	/// <summary>
	/// バックライト減光時間
	/// </summary>
	public enum DimLightTimeSetting : int
	{
		UnSupport = 250,
		Sec30 = 0,
		Min1 = 1,
		Min2 = 2,
		Min5 = 3,
		AlwaysON = 4
	}

	/// <summary>
	/// カードの状態
	/// </summary>
	public enum CardStatus
	{
		/// <summary>
		/// IsCard and IsProtect are separate bits, so 0x03 means both are set; test each with a
		/// bitwise AND.
		/// </summary>
		IsCard = 0x01,
		IsProtect = 0x02
	}

	/// <summary>
	/// 使用メディア
	/// </summary>
	public enum MediaSetting : int
	{
		/// <summary>
		/// Removal is another name for Card (1).
		/// </summary>
		UnSupport = 250,
		Internal = 0,
		Card,
		Removal = Card
	}

	/// <summary>
	/// タイマー間隔
	/// </summary>
	public enum Timing : int
	{
		UnSupport = 250,
		Always = 0,
		OnceAfterActive,
		OncelyPerDay
	}

	/// <summary>
	/// デバイスフォルダ
	/// </summary>
	public enum DeviceVoiceFolderNo : int
	{
		/// <summary>
		/// Folders are numbered 1 to 7 and NoSpecify is 0xFFFF (65535). FolderEndNo and FOLDER_1 to
		/// FOLDER_7 alias FolderG and FolderA to FolderG, so iterating FolderA to FolderEndNo
		/// covers 1 to 7.
		/// </summary>
		NoSpecify = 0xFFFF,
		FolderA = 1,
		FolderB,
		FolderC,
		FolderD,
		FolderE,
		FolderF,
		FolderG,
		FolderEndNo = FolderG,
		FOLDER_1 = FolderA,
		FOLDER_2 = FolderB,
		FOLDER_3 = FolderC,
		FOLDER_4 = FolderD,
		FOLDER_5 = FolderE,
		FOLDER_6 = FolderF,
		FOLDER_7 = FolderG
	}

	/// <summary>
	/// 国
	/// </summary>
	public enum Country
	{
		Japan = 0,
		UsEu = 1,
		Us = 2,
		Eu = 3
	}

	/// <summary>
	/// 再生/録音の設定
	/// </summary>
	public enum RecFunction
	{
		UnSupport = 250,
		ALL = 0,
		RecOnly = 1
	}

	/// <summary>
	/// ダウンロードファイルの設定
	/// </summary>
	public enum DownloadSetting
	{
		UnSupport = 250,
		AllFiles = 0,
		EOLFiles = 1
	}

	/// <summary>
	/// 終了モード設定
	/// </summary>
	public enum EndMode
	{
		UnSupport = 250,
		ClassicCut = 0,
		BufferMark,
		Normal
	}

	/// <summary>
	/// 再生データ
	/// </summary>
	public enum SplashMessage
	{
		UnSupport = 250,
		Normal = 0,
		FixedText = 1,
		RandomText = 2,
		CurrentDateTime
	};

	/// <summary>
	/// 表示エリアの項目一覧
	/// </summary>
	public enum DisplayAreaSetting
	{
		UnSupport = 250,
		/// <summary>
		/// BLANK is 0xFF (255), distinct from UnSupport (250). OptionItem1 to OptionItem10 are 5 to
		/// 14.
		/// </summary>
		BLANK = 0xFF,
		FileName = 0,
		AuthorID = 1,
		WorkType = 2,
		LevelMeter = 3,
		RecordingTime = 4,
		OptionItem1 = 5,
		OptionItem2 = 6,
		OptionItem3 = 7,
		OptionItem4 = 8,
		OptionItem5 = 9,
		OptionItem6 = 10,
		OptionItem7 = 11,
		OptionItem8 = 12,
		OptionItem9 = 13,
		OptionItem10 = 14
	}

	/// <summary>
	/// DSSモードの設定
	/// </summary>
	public enum DSSMode
	{
		UnSupport = 250,
		ClassicDss = 0,
		DssPro
	}

	/// <summary>
	/// HandFree機能の操作タイプ
	/// </summary>
	public enum HandsFreeOperationType
	{
		UnSupport = 250,
		Normal = 0,
		EOLSkip,
		IndexSkip
	}


	/// <summary>
	/// 物理機器の種類
	/// </summary>
	public enum DeviceTypeKind : int
	{
		/// <summary>
		/// Olympus kinds sit below 0x0100; NotOlympus starts that block, and OtherRecorder is an
		/// alias for it.
		/// </summary>
		OlympusDVR = 0,
		OlympusDirectrec = 0x0001,
		OlympusFootSwitch = 0x0002,
		OlympusODI = 4,
		NotOlympus = 0x0100,
		OtherRecorder = NotOlympus,
		OtherAudio = 0x0101,
		OtherFootPedal = 0x0102,
		UnknownDevice = 0xFFFF
	}

	/// <summary>
	/// グループ変更メッセージ
	/// </summary>
	public enum DeviceSettingChangeLargeItem : ushort
	{
		/// <summary>
		/// Top-level group of a setting-change message; the item within each group is read with the
		/// matching item enum below.
		/// </summary>
		ChangeOther = 0,
		ChangeDVR = 1,
		ChangeStorage = 2,
		ChangeHID = 3,
		ChangeDirectrec = 4,
		ChangeAudioControl = 5
	}

	/// <summary>
	/// 小分類メッセージ  レコーダ変更メッセージ
	/// </summary>
	public enum DeviceSettingChangeDVRItem : ushort
	{
		/// <summary>
		/// Items fall in bands that each start at 256 * n + 1: 1 to 3, 257 to 262, 513 to 527 and
		/// 769 to 782. 781 has no member. Many names match the storage classes, such as
		/// BasicGeneralSetting at 769.
		/// </summary>
		UserID = 1,
		FolderName = 2,
		DateTime = 3,
		RecorderCoreInfo = 257,
		DisplaySupportInfo = 258,
		PlaybackSupportInfo = 259,
		RecordSupportInfo = 260,
		RecordVoiceGuidance = 261,
		RecordIconData = 262,
		GeneralMenuInfo = 513,
		AlarmPlayBackInfo = 514,
		VoiceGuidanceInfo = 515,
		VoicePlaybackInfo = 516,
		VoiceRecordInfo = 517,
		VoiceDisplayInfo = 518,
		TimerRecordingInfo = 519,
		MusicPlaybackInfo = 520,
		MusicDisplayInfo = 521,
		CommentTableInfo = 522,
		FolderTableInfo = 523,
		JobDatabaseInfo = 524,
		AuthorIDTable = 525,
		WorkTypeIDTable = 526,
		OptionIDTable = 527,
		BasicGeneralSetting = 769,
		BasicPlaybackSetting = 770,
		BasicRecordingSetting = 771,
		BasicDisplaySetting = 772,
		AdvancedGeneralSetting = 773,
		SecuritySetting = 774,
		DictationSetting = 775,
		JobDataList = 776,
		AuthorProfileList = 777,
		FolderPropertyList = 778,
		FunctionButtonSetting = 779,
		FootPedalSetting = 780,
		AdvancedDisplaySetting = 782
	}

	/// <summary>
	/// 小分類メッセージ  操作指示型録音機変更メッセージ
	/// </summary>
	public enum DeviceSettingChangeDirectrecItem : ushort
	{
		ModelName = 0,
		FirmwareVersion = 2,
		UserID = 5,
		SerialID = 6,
		SwitchStatus = 10,
		SwitchForm = 12,
		BeepSound = 14,
		ButtonCustomize = 15,
		ButtonClickSuppression = 16,
		/// <summary>
		/// AllChange is 0xFFFF, outside the individual item codes.
		/// </summary>
		AllChange = 0xFFFF
	}

	/// <summary>
	/// 小分類メッセージ  オーディオコントロール変更メッセージ
	/// </summary>
	public enum DeviceSettingChangeAudioControlItem : ushort
	{
		LedMode = 1,
		LedStatus = 2,
		MicSense = 13
	}

	/// <summary>
	/// 操作指示型録音機のボタン名称コード
	/// </summary>
	public enum DirectrecButtonID : int
	{
		/// <summary>
		/// Codes 1 to 5, 11 to 16 and 20 to 22 use the same numbers as ButtonID; 23 to 25 have no
		/// ButtonID counterpart.
		/// </summary>
		STOP = 1,
		PLAY = 2,
		REW = 3,
		FF = 4,
		REC = 5,
		NEW = 11,
		REV = 12,
		VOLUME_DOWN = 13,
		VOLUME_UP = 14,
		F1 = 15,
		F2 = 16,
		F3 = 20,
		MOUSE_L = 21,
		MOUSE_R = 22,
		F4 = 23,
		BACK = 24,
		INSERT = 25
	}

	/// <summary>
	/// 操作指示型録音機のボタン機能設定
	/// </summary>
	public enum DirectrecFunctionID : int
	{
		/// <summary>
		/// The numbers match FunctionID, except that 0 (Disable) replaces 250 (UnSupport) and 12 is
		/// named Rec instead of Start_Pause.
		/// </summary>
		Disable = 0,
		InsertRec = 8,
		Rev = 9,
		Play = 10,
		FF = 11,
		Rec = 12,
		Stop = 13,
		New = 14,
		Rew = 15,
		VolumeDown = 16,
		VolumeUp = 17,
		Mute = 18,
		MouseL = 40,
		MouseR = 41,
		MouseW = 42,
		BarcodeRead = 45,
		Application = 50,
		Func_A = 51,
		Func_B = 52,
		Func_C = 53,
		Func_D = 54,
		Func_E = 55
	}
}
