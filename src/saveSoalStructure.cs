using System.Collections.Generic;

public class saveSoalStructure {
	// What gameSaveLoad writes as XML: the levels, each its cell codes row by row and the details
	// of the pieces a code alone does not describe, in the order saveGame scans them.
	public class SusunanSoal {
		public List<LevelDetail> dataLevel = new List<LevelDetail>();

		public class LevelDetail {
			public int levelGame, tipeLatar, jenisLatar;
			public List<int> mapping = new List<int>();
			public string arahPandangSwine, arahMenujuPintu, arahTuasPintu, arahTuasLaser;
			// -1 leaves the door or the lever unplaced.
			public int koorXPintu = -1, koorYPintu = -1, koorXTuasPintu = -1, koorYTuasPintu = -1, koorXTuasLaser = -1, koorYTuasLaser = -1;
			public bool pintuTertutup;
			public List<WolfDetail> dataWolf = new List<WolfDetail>();
			public List<FanDetail> dataFan = new List<FanDetail>();
			public List<SpringDetail> dataSpring = new List<SpringDetail>();
			public List<PortalDetail> dataPortal = new List<PortalDetail>();
			public List<EscalatorDetail> dataEscalator = new List<EscalatorDetail>();
			public List<LaserDetail> dataLaser = new List<LaserDetail>();
			public List<ScoutDetail> dataScout = new List<ScoutDetail>();
			public List<WallDetail> dataWall = new List<WallDetail>();

			public class WolfDetail {
				public string arahPandangWolf;
				public List<int> patroliPathX = new List<int>(), patroliPathY = new List<int>();
			}
			public class FanDetail {
				public string ArahAngin;
				public int fanX, fanY;
			}
			public class SpringDetail {
				public string arahSpring;
			}
			public class PortalDetail {
				public int portalX, portalY;
			}
			public class EscalatorDetail {
				public string arahEscalator;
			}
			public class LaserDetail {
				public string arahLaser;
				public int laserX, laserY;
			}
			public class ScoutDetail {
				public string arahScout;
				public int scoutX, scoutY;
			}
			public class WallDetail {
				public int rotateZ;
			}
		}
	}
}
