/*
 * Holds app-wide settings (free-version flag, product identity, language, store name and server
 * endpoints) in one lazily created shared object reached through Instance. Every value has a
 * getter-only public property except the purchase link and its update flag, which other code can
 * set at run time.
 */
using UnityEngine;

public class Katalog_GlobalDefines 
{
	protected bool updateLinkBuy = false;
	protected bool isFreeVersion = true;
	protected string productIndex = string.Empty;
	protected string productName = string.Empty;
	protected string productLang = "Ind";
	protected string storeName = "PlayStore";
	
	protected string sqlURL = "http://www.catalog-studio.example/pageDbMobile/createXML.php";
	protected string downloadURL = "http://www.catalog-studio.example/pageDbMobile/v.2.1/";
	protected string imageURL = "http://www.catalog-studio.example/pageDbMobile/Images/";
	
	protected string getLinkURL = "http://www.catalog-studio.example/pageDbMobile/getLink.php";
	
	protected string linkBuyFull = "https://play.google.com/store/apps/details?id=com.example.catalogapp";
	
	public Katalog_GlobalDefines()
	{
		
	}
	
	/// <summary>
	/// Created on the first read of Instance and reused afterwards, so values written through the
	/// setters persist for later readers.
	/// </summary>
	protected static Katalog_GlobalDefines instance = null;
	public static Katalog_GlobalDefines Instance
	{
		get 
		{
			if(instance == null)
			{
				instance = new Katalog_GlobalDefines();
			}
			return instance;
		}
	}
	
	public bool IS_FREE_VERSION{
		get{ 
			return isFreeVersion;
		}
	}
	
	public string PRODUCT_INDEX{
		get{ 
			return productIndex;
		}
	}
	
	public string PRODUCT_NAME{
		get{ 
			return productName;
		}
	}
	
	public string PRODUCT_LANG{
		get{ 
			return productLang;
		}
	}
	
	public string STORE_NAME{
		get{ 
			return storeName;
		}
	}
	
	public string SQL_URL{
		get{ 
			return sqlURL;
		}
	}
	
	public string DOWNLOAD_URL{
		get{ 
			return downloadURL;
		}
	}
	
	public string IMAGE_URL{
		get{ 
			return imageURL;
		}
	}
	
	public string GET_LINK_URL{
		get{ 
			return getLinkURL;
		}
	}
	
	public string LINK_BUY_FULL{
		get{ 
			return linkBuyFull;
		}
		set{
			linkBuyFull = value;	
		}
	}
	
	/// <summary>
	/// Starts false, and the setter just stores the flag; nothing here changes LINK_BUY_FULL when
	/// it is set.
	/// </summary>
	public bool UD_UPDATE_LINK_BUY{
		get{ 
			return updateLinkBuy;
		}
		set{
			updateLinkBuy = value;
		}
	}
}
