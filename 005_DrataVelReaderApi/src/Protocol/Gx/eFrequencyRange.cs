/*
 * Band codes numbered 0 to 16 without gaps. The stored value is the index, so reordering or
 * inserting members would change what each code selects.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eFrequencyRange
	{
		Gb920_925 = 0,
		Gb840_845 = 1,
		Gb840_845_920_925 = 2,
		FCC902_928 = 3,
		ETSI866_868 = 4,
		JP916_8_920_4 = 5,
		TW922_25_927_75 = 6,
		ID923_125_925_125 = 7,
		RUS866_6_867_4 = 8,
		TEST802_75_998_75 = 9,
		JPLBT_916_8_920_8 = 10,
		AUS_918_25_925_75 = 11,
		KR_917_923_5 = 12,
		RUS1_866_3_867_5 = 13,
		TL_910_1_914_1 = 14,
		CN4920_925 = 15,
		JPLBTLP_916_923 = 16		
	}

}
