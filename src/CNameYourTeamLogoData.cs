/*
 * Holds a logo id paired with its name, both set once by the constructor.
 */
using UnityEngine;

public class CNameYourTeamLogoData {


	public int m_LogoId;		
	public string m_LogoName;

	
	public  CNameYourTeamLogoData(
		int a_LogoId,
		string a_logoName
		)
	{
		m_LogoId	=	a_LogoId;
		m_LogoName	=	a_logoName;
	}


}
