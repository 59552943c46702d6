/*
 * The playbook component, on the object tagged GameController. GameSetup reads formations, special
 * plays and the AI sections from it, PlaySelection reads the formation tables, and PlayerAI gets
 * one assignment row per slot through setupOffPlay / setupDefPlay. All data is built in field
 * initializers, so it exists before any Awake, OnEnable or Start reads it.
 *
 * Units: x and z are half units from the ball (x + right, z + downfield), except zone corners
 * (whole units) and a kick returner's wall offset (whole units).
 * Formation (short[4,11], column = slot 0-10): row 0 roster id (0 QB, 1-2 RB, 3-7 WR, 8 TE,
 *   9-13 OL, 14 P, 15 K, 16-19 DL, 20-23 LB, 24-29 DB), row 1 x, row 2 z, row 3 animator Stance
 *   (0 upright, 1 three-point, 2 crouch, 3 holder's knee).
 * Offensive slots: 0-4 line (2 snaps), 5 QB / holder, 6 left wide / kicker / punter, 7 right
 *   wide, 8 TE or slot, 9 halfback, 10 fullback or slot. Defence slot 9 is the deep man/returner.
 * Offensive play: row 0 {type 1 run 2 pass 3 FG 4 punt 5 kickoff, handoff tick, handoff slot,
 *   defence column, offensiveFormations index}; rows 1-11 {blockType 0 route/carrier 1 lead
 *   blocker 2 blocker, then waypoints x, z, speed (x0.1)}.
 * Defensive play: row 0 {defensive formation}; rows 1-11 {1, offence slot, own slot} man,
 *   {2, topLeft x z, topRight x z, botLeft x z, botRight x z, home x z} zone, {3, x, z} go to a
 *   spot then pursue, {4} hold (kick returner).
 * Offensive formations: 0 single back, 1 shotgun, 2 spread, 3 I, 4 split back, 5 trips,
 *   6 goal line, 7 punt, 8 field goal, 9 kickoff, 10 onside kick.
 * Defence columns (by offence): 0 pro, 1 three wide, 2 spread, 3 goal line, 4 punt, 5 field goal,
 *   6 kickoff. Defensive formations: 0 6-2, 1 5-3, 2 4-4, 3 4-3, 4 3-4, 5 nickel, 6 dime,
 *   7 special, 8 kick return, 9 onside return.
 */
using UnityEngine;

public class Plays : MonoBehaviour
{
	// ---- helpers ----
	static short[] r(params int[] v)
	{
		short[] s = new short[v.Length];
		for(int i = 0; i < v.Length; i++) s[i] = (short)v[i];
		return s;
	}

	static short[][] P(short[] h, params short[][] rows)
	{
		short[][] p = new short[rows.Length + 1][];
		p[0] = h;
		rows.CopyTo(p, 1);
		return p;
	}

	// Route for a receiver starting at x0: triplets (dx toward the ball, z, speed).
	static short[] W(int x0, params int[] t)
	{
		short[] s = new short[t.Length + 1];
		int inw = x0 < 0 ? 1 : -1;
		for(int i = 0; i < t.Length; i += 3)
		{
			s[i + 1] = (short)(x0 + t[i] * inw);
			s[i + 2] = (short)t[i + 1];
			s[i + 3] = (short)t[i + 2];
		}
		return s;
	}

	static short[] L(int x, int z) { return r(1, x, z, 0); }
	static short[] B(int x, int z) { return r(2, x, z, 0); }
	static short[] R(int x, int z) { return r(3, x, z); }
	static short[] M(int t, int s) { return r(1, t, s); }

	static readonly short[][] PASS = { B(-4, -2), B(-2, -2), B(0, -2), B(2, -2), B(4, -2) };
	static readonly short[][] RUN = { L(-4, 3), L(-2, 3), L(0, 3), L(2, 3), L(4, 3) };
	static readonly short[] HOLD = r(4);

	// Offensive play: header, line (pass protection or run blocking), QB and slots 6-10.
	static short[][] O(short[] h, short[] qb, short[] s6, short[] s7, short[] s8, short[] s9, short[] s10)
	{
		short[][] ol = h[0] == 2 ? PASS : RUN;
		return P(h, ol[0], ol[1], ol[2], ol[3], ol[4], qb, s6, s7, s8, s9, s10);
	}

	static short[,] Fm(int[] id, int[] x, int[] z, int[] st)
	{
		short[,] f = new short[4, 11];
		for(int i = 0; i < 11; i++)
		{
			f[0, i] = (short)id[i];
			f[1, i] = (short)x[i];
			f[2, i] = (short)z[i];
			f[3, i] = (short)st[i];
		}
		return f;
	}

	// Scrimmage formation: fixed line and QB, then (id, x, z, stance) for slots 6-10.
	static short[,] OF(int qbZ, params int[] s)
	{
		int[] id = { 9, 10, 11, 12, 13, 0, 0, 0, 0, 0, 0 };
		int[] x = { -4, -2, 0, 2, 4, 0, 0, 0, 0, 0, 0 };
		int[] z = { 0, 0, 0, 0, 0, qbZ, 0, 0, 0, 0, 0 };
		int[] st = { 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0 };
		for(int k = 0; k < 5; k++)
		{
			id[6 + k] = s[k * 4]; x[6 + k] = s[k * 4 + 1]; z[6 + k] = s[k * 4 + 2]; st[6 + k] = s[k * 4 + 3];
		}
		return Fm(id, x, z, st);
	}

	// Defensive alignment; stance from the roster id (DL down, LB crouched, DB upright).
	static short[,] DF(bool kick, int[] id, int[] x, int[] z)
	{
		int[] st = new int[11];
		for(int i = 0; i < 11; i++)
			st[i] = kick ? 0 : (id[i] >= 16 && id[i] <= 19 ? 1 : (id[i] >= 20 && id[i] <= 23 ? 2 : 0));
		return Fm(id, x, z, st);
	}

	// Column variant of a base (pro) alignment: nickel/dime backs walk over the slots against
	// three or more wide, and everyone tightens up against the goal line set.
	static short[,] Al(short[,] b, int c)
	{
		short[,] f = (short[,])b.Clone();
		for(int i = 0; i < 11; i++)
		{
			if(c == 3)
			{
				f[2, i] = (short)(f[2, i] > 12 ? 12 : (f[2, i] > 6 ? 6 : f[2, i]));
				if(i == 7) f[1, i] = -14;
				if(i == 8) f[1, i] = 10;
			}
			else if(c > 0 && (f[0, i] == 28 || f[0, i] == 29))
			{
				f[1, i] = (short)(f[0, i] == 28 ? -12 : 12);
				f[2, i] = 8;
			}
		}
		return f;
	}

	// ---- offensive formations ----
	public short[][,] offensiveFormations = {
		OF(-1, 3, -18, 0, 0, 4, 18, -1, 0, 8, 6, 0, 1, 1, 0, -8, 2, 5, -12, -1, 0),
		OF(-6, 3, -18, 0, 0, 4, 18, -1, 0, 8, 6, 0, 1, 1, 3, -6, 2, 5, -12, -1, 0),
		OF(-6, 3, -20, 0, 0, 4, 20, 0, 0, 5, 13, -1, 0, 6, -13, -1, 0, 7, -7, -1, 0),
		OF(-1, 3, -18, 0, 0, 4, 18, -1, 0, 8, 6, 0, 1, 1, 0, -11, 2, 2, 0, -6, 2),
		OF(-1, 3, -18, 0, 0, 4, 18, -1, 0, 8, 6, 0, 1, 1, 3, -8, 2, 2, -3, -8, 2),
		OF(-6, 3, -18, 0, 0, 4, 18, 0, 0, 5, 12, -1, 0, 1, -3, -6, 2, 6, 7, -1, 0),
		OF(-1, 3, -14, -1, 0, 8, 6, 0, 1, 7, -6, 0, 1, 1, 0, -10, 2, 2, 0, -6, 2),
		Fm(new[] { 9, 10, 11, 12, 13, 2, 14, 4, 3, 8, 1 }, new[] { -4, -2, 0, 2, 4, 2, 0, 20, -20, -6, 6 },
			new[] { 0, 0, 0, 0, 0, -6, -14, 0, 0, -1, -1 }, new[] { 1, 1, 1, 1, 1, 2, 0, 0, 0, 2, 2 }),
		Fm(new[] { 9, 10, 11, 12, 13, 14, 15, 8, 3, 1, 2 }, new[] { -4, -2, 0, 2, 4, 0, -3, 6, -6, 8, -8 },
			new[] { 0, 0, 0, 0, 0, -7, -10, 0, 0, -1, -1 }, new[] { 1, 1, 1, 1, 1, 3, 0, 1, 1, 2, 2 }),
		Fm(new[] { 20, 21, 22, 23, 24, 25, 15, 26, 27, 28, 29 }, new[] { -19, -15, -11, -7, -3, 3, -1, 7, 11, 15, 19 },
			new[] { -2, -2, -2, -2, -2, -2, -8, -2, -2, -2, -2 }, new int[11]),
		Fm(new[] { 20, 21, 22, 23, 24, 25, 15, 26, 27, 28, 29 }, new[] { -10, -6, -3, 3, 5, 7, -1, 9, 11, 13, 15 },
			new[] { -2, -2, -2, -2, -2, -2, -6, -2, -2, -2, -2 }, new int[11])
	};

	// ---- defensive formations [formation, column] ----
	public short[,][,] defensiveFormations = BuildDefense();

	static short[,][,] BuildDefense()
	{
		short[][,] bases = {
			DF(false, new[] { 16, 17, 18, 19, 20, 21, 22, 24, 25, 26, 23 }, new[] { -5, -2, 2, 5, -9, 9, -3, -18, 18, 0, 3 }, new[] { 2, 2, 2, 2, 2, 2, 8, 10, 10, 22, 8 }),
			DF(false, new[] { 16, 17, 18, 19, 20, 21, 22, 24, 25, 26, 23 }, new[] { -6, -3, 0, 3, 6, -5, 0, -18, 18, 0, 5 }, new[] { 2, 2, 2, 2, 2, 8, 8, 10, 10, 22, 8 }),
			DF(false, new[] { 16, 17, 18, 19, 20, 21, 22, 24, 25, 26, 23 }, new[] { -5, -2, 2, 5, -8, -3, 3, -18, 18, 0, 8 }, new[] { 2, 2, 2, 2, 8, 8, 8, 10, 10, 22, 8 }),
			DF(false, new[] { 16, 17, 18, 19, 20, 21, 22, 24, 25, 26, 27 }, new[] { -5, -2, 2, 5, -6, 0, 6, -18, 18, 0, 6 }, new[] { 2, 2, 2, 2, 8, 9, 8, 12, 12, 24, 16 }),
			DF(false, new[] { 16, 17, 18, 20, 21, 22, 23, 24, 25, 26, 27 }, new[] { -4, 0, 4, -9, -3, 3, 9, -18, 18, 0, -6 }, new[] { 2, 2, 2, 4, 8, 8, 4, 12, 12, 24, 16 }),
			DF(false, new[] { 16, 17, 18, 19, 20, 21, 28, 24, 25, 26, 27 }, new[] { -5, -2, 2, 5, -4, 4, -12, -18, 18, 0, 6 }, new[] { 2, 2, 2, 2, 8, 8, 8, 12, 12, 24, 16 }),
			DF(false, new[] { 16, 17, 18, 19, 20, 29, 28, 24, 25, 26, 27 }, new[] { -5, -2, 2, 5, 0, 12, -12, -18, 18, -6, 6 }, new[] { 2, 2, 2, 2, 9, 8, 8, 12, 12, 24, 24 })
		};
		short[,] punt = DF(false, new[] { 16, 17, 18, 19, 20, 21, 22, 24, 25, 3, 27 }, new[] { -5, -2, 2, 5, -9, 9, 0, -20, 20, 0, 0 }, new[] { 2, 2, 2, 2, 2, 2, 8, 2, 2, 80, 40 });
		short[,] fg = DF(false, new[] { 16, 17, 18, 19, 20, 21, 22, 24, 25, 26, 27 }, new[] { -3, -1, 1, 3, -7, 7, 0, -10, 10, 0, -5 }, new[] { 2, 2, 2, 2, 2, 2, 6, 2, 2, 30, 14 });
		short[,] ret = DF(true, new[] { 20, 21, 22, 23, 16, 24, 25, 26, 8, 3, 1 }, new[] { -16, -8, 0, 8, 16, -12, -4, 4, 12, 0, 0 }, new[] { 12, 12, 12, 12, 12, 26, 26, 26, 26, 80, 48 });
		short[,] hands = DF(true, new[] { 3, 4, 5, 6, 8, 1, 2, 24, 25, 7, 26 }, new[] { -8, -4, 0, 4, 8, -10, -3, 3, 10, 0, 0 }, new[] { 12, 12, 12, 12, 12, 18, 18, 18, 18, 40, 28 });

		short[,][,] d = new short[10, 7][,];
		for(int f = 0; f < 10; f++)
		{
			for(int c = 0; c < 4; c++)
			{
				if(f < 7) d[f, c] = Al(bases[f], c);
				else if(f == 7) d[f, c] = Al(bases[0], c);
				else d[f, c] = f == 8 ? ret : hands;
			}
			d[f, 4] = f >= 8 ? (f == 8 ? ret : hands) : punt;
			d[f, 5] = f >= 8 ? (f == 8 ? ret : hands) : fg;
			d[f, 6] = f == 9 ? hands : ret;
		}
		return d;
	}

	// ---- offensive plays ----
	static short[] H(int type, int tick, int slot, int col, int form) { return r(type, tick, slot, col, form); }

	static readonly short[] QBDROP = r(0, 0, -7, 0), GUNDROP = r(0, 0, -9, 0);

	// Single back (column 1)
	static readonly short[][] SB_run = O(H(1, 30, 9, 1, 0), L(3, -3), L(-18, 10), L(18, 10), L(6, 3), r(0, 2, -3, 2, 4, 6, 2), L(-12, 8));
	static readonly short[][] SB_slant = O(H(2, 0, 0, 1, 0), QBDROP, W(-18, 0, 4, 0, 8, 14, 2), W(18, 0, 4, 0, 8, 14, 2), W(6, 0, 4, 0, -8, 6, 1), B(-3, -4), W(-12, 0, 40, 2));
	static readonly short[][] SB_curl = O(H(2, 0, 0, 1, 0), QBDROP, W(-18, 0, 16, 1, 2, 12, 0), W(18, 0, 14, 1, 12, 40, 3), W(6, 0, 12, 1), r(0, 8, -6, 0, 14, 2, 1), W(-12, 0, 8, 0, -8, 8, 1));
	// Shotgun (column 1)
	static readonly short[][] SG_draw = O(H(1, 22, 9, 1, 1), L(1, -7), L(-18, 12), L(18, 12), L(6, 3), r(0, 1, -5, 1, 0, 6, 3), L(-12, 8));
	static readonly short[][] SG_verts = O(H(2, 0, 0, 1, 1), GUNDROP, W(-18, 0, 44, 3), W(18, 0, 44, 3), W(6, 0, 36, 2), B(3, -7), W(-12, 0, 40, 2));
	static readonly short[][] SG_dig = O(H(2, 0, 0, 1, 1), GUNDROP, W(-18, 0, 14, 0, 14, 14, 2), W(18, 0, 12, 0, -3, 12, 1), W(6, 0, 4, 0, -8, 6, 1), r(0, 6, -6, 0, 14, 2, 1), W(-12, 0, 12, 1, 2, 10, 0));
	// Spread (column 2)
	static readonly short[][] SP_verts = O(H(2, 0, 0, 2, 2), GUNDROP, W(-20, 0, 44, 3), W(20, 0, 44, 3), W(13, 0, 40, 2), W(-13, 0, 40, 2), W(-7, 0, 10, 1));
	static readonly short[][] SP_quick = O(H(2, 0, 0, 2, 2), GUNDROP, W(-20, 0, 4, 0, 8, 14, 2), W(20, 0, 4, 0, 8, 14, 2), W(13, 0, 6, 0, -7, 6, 1), W(-13, 0, 6, 0, -7, 6, 1), W(-7, 0, 8, 0));
	static readonly short[][] SP_jet = O(H(1, 16, 10, 2, 2), L(0, -7), L(-20, 10), L(20, 10), L(13, 8), L(-13, 8), r(0, -2, -4, 3, 12, 2, 3));
	// I formation (column 0)
	static readonly short[][] IF_iso = O(H(1, 34, 9, 0, 3), L(-2, -3), L(-18, 10), L(18, 10), L(6, 3), r(0, 0, -3, 2, -1, 6, 2), L(-1, 2));
	static readonly short[][] IF_toss = O(H(1, 20, 9, 0, 3), L(2, -3), L(-18, 10), L(18, 10), L(8, 3), r(0, 8, -8, 3, 14, 4, 3), L(10, 0));
	static readonly short[][] IF_pa = O(H(2, 0, 0, 0, 3), r(0, 0, -8, 0), W(-18, 0, 14, 1, 12, 40, 3), W(18, 0, 44, 3), W(6, 0, 10, 0, -8, 18, 1), B(2, -3), B(-2, -3));
	// Split backs (column 0)
	static readonly short[][] SPL_dive = O(H(1, 28, 9, 0, 4), L(2, -3), L(-18, 10), L(18, 10), L(6, 3), r(0, 3, -3, 2, 4, 6, 2), L(2, 2));
	static readonly short[][] SPL_counter = O(H(1, 30, 10, 0, 4), L(-2, -3), L(-18, 10), L(18, 10), L(6, 3), L(-2, 2), r(0, -2, -3, 2, -4, 6, 2));
	static readonly short[][] SPL_pass = O(H(2, 0, 0, 0, 4), QBDROP, W(-18, 0, 16, 1, 2, 12, 0), W(18, 0, 14, 0, 14, 14, 2), W(6, 0, 10, 1), r(0, 10, -4, 0, 16, 2, 1), B(-3, -6));
	// Trips (column 2)
	static readonly short[][] TR_flood = O(H(2, 0, 0, 2, 5), GUNDROP, W(-18, 0, 14, 1, 12, 40, 3), W(18, 0, 44, 3), W(12, 0, 10, 0, -8, 10, 1), B(-3, -7), W(7, 0, 4, 0, -12, 4, 1));
	static readonly short[][] TR_slants = O(H(2, 0, 0, 2, 5), GUNDROP, W(-18, 0, 4, 0, 8, 14, 2), W(18, 0, 4, 0, 8, 14, 2), W(12, 0, 4, 0, 8, 12, 2), r(0, -10, -6, 0, -16, 0, 1), W(7, 0, 40, 2));
	static readonly short[][] TR_draw = O(H(1, 20, 9, 2, 5), L(-1, -7), L(-18, 10), L(18, 10), L(12, 8), r(0, -1, -5, 1, -2, 6, 3), L(7, 6));
	// Goal line (column 3)
	static readonly short[][] GL_dive = O(H(1, 30, 9, 3, 6), L(2, -3), L(-14, 6), L(6, 2), L(-6, 2), r(0, 1, -3, 2, 2, 6, 3), L(2, 2));
	static readonly short[][] GL_power = O(H(1, 32, 9, 3, 6), L(-2, -3), L(-14, 6), L(6, 2), L(-6, 2), r(0, -2, -3, 2, -3, 6, 3), L(-3, 2));
	static readonly short[][] GL_pa = O(H(2, 0, 0, 3, 6), r(0, 0, -6, 0), W(-14, 0, 8, 0, -4, 16, 1), W(6, 0, 4, 0, -8, 6, 1), W(-6, 0, 6, 0, -8, 8, 1), B(1, -5), B(-1, -4));

	// Special teams
	static readonly short[][] FG = P(H(3, 0, 0, 5, 8), PASS[0], PASS[1], PASS[2], PASS[3], PASS[4], r(0, 0, -8, 0), r(0, -3, -10, 0), B(6, -1), B(-6, -1), B(8, -2), B(-8, -2));
	static readonly short[][] PUNT = P(H(4, 0, 0, 4, 7), PASS[0], PASS[1], PASS[2], PASS[3], PASS[4], B(2, -6), r(0, 0, -14, 0), r(0, 20, 30, 2), r(0, -20, 30, 2), B(-6, -2), B(6, -2));
	static readonly short[][] PUNT_PROT = P(H(4, 0, 0, 4, 7), PASS[0], PASS[1], PASS[2], PASS[3], PASS[4], B(2, -6), r(0, 0, -14, 0), B(18, -1), B(-18, -1), B(-6, -2), B(6, -2));
	static short[][] KO(int form, int shift, int kx, int[] x)
	{
		short[][] p = new short[12][];
		p[0] = H(5, 0, 0, 6, form);
		for(int i = 0; i < 11; i++) p[i + 1] = i == 6 ? r(0, kx, -1, 0) : r(0, x[i] + shift, -1, 0);
		return p;
	}
	static readonly int[] KOX = { -19, -15, -11, -7, -3, 3, 0, 7, 11, 15, 19 };
	static readonly short[][] KO_MID = KO(9, 0, 0, KOX);
	static readonly short[][] KO_RIGHT = KO(9, 2, 0, KOX);
	static readonly short[][] KO_ONSIDE = KO(10, 0, 1, new[] { -10, -6, -3, 3, 5, 7, 0, 9, 11, 13, 15 });

	// ---- defensive plays ----
	static readonly short[]
		ZDL = r(2, -13, 30, 0, 30, -13, 6, 0, 6, -6, 9), ZDR = r(2, 0, 30, 13, 30, 0, 6, 13, 6, 6, 9),
		ZDM = r(2, -6, 30, 6, 30, -6, 6, 6, 6, 0, 11),
		Z3L = r(2, -13, 30, -4, 30, -13, 6, -4, 6, -8, 8), Z3R = r(2, 4, 30, 13, 30, 4, 6, 13, 6, 8, 8),
		ZFL = r(2, -13, 6, -5, 6, -13, -1, -5, -1, -8, 2), ZFR = r(2, 5, 6, 13, 6, 5, -1, 13, -1, 8, 2),
		ZHL = r(2, -6, 7, 0, 7, -6, 0, 0, 0, -3, 4), ZHR = r(2, 0, 7, 6, 7, 0, 0, 6, 0, 3, 4),
		ZHM = r(2, -3, 7, 3, 7, -3, 0, 3, 0, 0, 4);
	static readonly short[] CB1 = M(6, 7), CB2 = M(7, 8);

	// Four-man front rushing, then slots 4-10.
	static short[][] D4(int f, short[] s4, short[] s5, short[] s6, short[] s7, short[] s8, short[] s9, short[] s10)
	{
		return P(r(f), R(-5, -3), R(-2, -3), R(2, -3), R(5, -3), s4, s5, s6, s7, s8, s9, s10);
	}

	// 6-2
	static readonly short[][] D62_run = D4(0, R(-9, -2), R(9, -2), M(9, 6), CB1, CB2, ZDM, M(8, 10));
	static readonly short[][] D62_blitz = D4(0, R(-9, -2), R(9, -2), R(-2, -4), CB1, CB2, M(8, 9), R(2, -4));
	static readonly short[][] D62_zone = D4(0, ZFL, ZFR, ZHL, Z3L, Z3R, ZDM, ZHR);
	// 5-3
	static short[][] D5(short[] s5, short[] s6, short[] s7, short[] s8, short[] s9, short[] s10)
	{
		return P(r(1), R(-6, -3), R(-3, -3), R(0, -3), R(3, -3), R(6, -3), s5, s6, s7, s8, s9, s10);
	}
	static readonly short[][] D53_run = D5(ZHL, M(9, 6), CB1, CB2, ZDM, ZHR);
	static readonly short[][] D53_blitz = D5(R(-4, -4), M(9, 6), CB1, CB2, M(8, 9), R(4, -4));
	static readonly short[][] D53_zone = D5(ZHL, ZHM, Z3L, Z3R, ZDM, ZHR);
	// 4-4
	static readonly short[][] D44_run = D4(2, ZFL, R(-2, -3), R(2, -3), CB1, CB2, ZDM, M(8, 10));
	static readonly short[][] D44_man = D4(2, M(10, 4), M(9, 5), ZHM, CB1, CB2, ZDM, M(8, 10));
	static readonly short[][] D44_zone = D4(2, ZFL, ZHL, ZHR, Z3L, Z3R, ZDM, ZFR);
	// 4-3
	static readonly short[][] D43_cover2 = D4(3, ZHL, ZHM, ZHR, ZFL, ZFR, ZDL, ZDR);
	static readonly short[][] D43_man = D4(3, M(10, 4), M(9, 5), M(8, 6), CB1, CB2, ZDM, ZHM);
	static readonly short[][] D43_blitz = D4(3, R(-3, -4), R(0, -4), M(9, 6), CB1, CB2, M(10, 9), M(8, 10));
	// 3-4
	static short[][] D3(short[] s3, short[] s4, short[] s5, short[] s6, short[] s7, short[] s8, short[] s9, short[] s10)
	{
		return P(r(4), R(-4, -3), R(0, -3), R(4, -3), s3, s4, s5, s6, s7, s8, s9, s10);
	}
	static readonly short[][] D34_zblitz = D3(R(-8, -3), ZHL, ZHR, R(8, -3), Z3L, Z3R, ZDM, ZHM);
	static readonly short[][] D34_cover2 = D3(ZFL, ZHL, ZHR, ZFR, CB1, CB2, ZDR, ZDL);
	static readonly short[][] D34_blitz = D3(R(-8, -3), R(-2, -4), M(9, 5), R(8, -3), CB1, CB2, M(10, 9), M(8, 10));
	// Nickel
	static readonly short[][] DN_man = D4(5, M(9, 4), M(8, 5), M(10, 6), CB1, CB2, ZDM, ZHM);
	static readonly short[][] DN_cover2 = D4(5, ZHL, ZHR, ZHM, ZFL, ZFR, ZDL, ZDR);
	static readonly short[][] DN_blitz = D4(5, R(-3, -4), M(9, 5), R(-10, -3), CB1, CB2, M(10, 9), M(8, 10));
	// Dime
	static readonly short[][] DD_prevent = D4(6, ZHM, ZFR, ZFL, Z3L, Z3R, ZDL, ZDR);
	static readonly short[][] DD_man = D4(6, M(9, 4), M(8, 5), M(10, 6), CB1, CB2, ZDL, ZDR);
	static readonly short[][] DD_quarters = D4(6, ZHL, ZFR, ZFL, Z3L, Z3R, ZDM, ZHR);

	// Special defence (formation 7 takes the punt or field-goal alignment by column)
	static readonly short[][] D_FGBLOCK = P(r(7), R(-3, -6), R(-1, -6), R(1, -6), R(3, -6), R(-8, -5), R(8, -5), R(0, -5), R(-10, -4), R(10, -4), HOLD, HOLD);
	static readonly short[][] D_PUNTBLOCK = P(r(7), R(-2, -12), R(-1, -10), R(1, -10), R(2, -12), R(-6, -12), R(6, -12), R(0, -8), M(8, 7), M(7, 8), HOLD, HOLD);
	static readonly short[][] D_PUNTRET = P(r(7), R(-5, -2), R(-2, -2), R(2, -2), R(5, -2), ZHL, ZHR, ZHM, M(8, 7), M(7, 8), HOLD, HOLD);

	// Kick returns: {3, wall x offset (whole units after the kick), setup depth}, returner holds.
	static short[][] KR(int f, int s, int zf, int zb)
	{
		return P(r(f), r(3, -6 + s, zf), r(3, -3 + s, zf), r(3, s, zf), r(3, 3 + s, zf), r(3, 6 + s, zf),
			r(3, -5 + s, zb), r(3, -2 + s, zb), r(3, 2 + s, zb), r(3, 5 + s, zb), HOLD, r(3, s, 56));
	}
	static readonly short[][] D_KR_LEFT = KR(8, -3, 24, 36), D_KR_MID = KR(8, 0, 24, 36), D_KR_RIGHT = KR(8, 3, 24, 36);
	static readonly short[][] D_KR_ONSIDE = P(r(9), HOLD, HOLD, HOLD, HOLD, HOLD, HOLD, HOLD, HOLD, HOLD, HOLD, HOLD);

	// ---- members read by GameSetup ----
	public short[][] spc_fieldGoal = FG, spc_punt = PUNT, spc_puntProtect = PUNT_PROT;
	public short[][] spc_kickoffMid = KO_MID, spc_kickoffRight = KO_RIGHT, spc_onsideKick = KO_ONSIDE;
	public short[][] dspc_fgBlock = D_FGBLOCK, dspc_puntBlock = D_PUNTBLOCK;
	public short[][] dspc_kickRetLeft = D_KR_LEFT, dspc_kickRetMid = D_KR_MID, dspc_kickRetRight = D_KR_RIGHT, dspc_kickRetOnside = D_KR_ONSIDE;

	public short[][][] off_shortRun = { IF_iso, GL_dive, SB_run, SPL_dive };
	public short[][][] off_shortPass = { SB_slant, SP_quick, TR_slants, GL_pa };
	public short[][][] off_midRun = { SG_draw, IF_toss, SPL_counter, TR_draw, SP_jet };
	public short[][][] off_midPass = { SB_curl, SG_dig, SPL_pass, IF_pa };
	public short[][][] off_long = { TR_flood, SG_verts, IF_pa, SB_curl, SG_dig };
	public short[][][] off_bomb = { SG_verts, SP_verts, TR_flood };
	public short[][][] off_goal = { GL_dive, GL_power, GL_pa, IF_iso };
	public short[][][] def_shortRun = { D62_run, D53_run, D44_run };
	public short[][][] def_shortPass = { D43_man, DN_man, D53_zone };
	public short[][][] def_midRun = { D44_run, D43_blitz, D34_zblitz, D53_blitz };
	public short[][][] def_midPass = { D43_cover2, D34_cover2, DN_cover2, D44_zone };
	public short[][][] def_long = { DN_cover2, DD_quarters, D43_cover2, D34_cover2 };
	public short[][][] def_prevent = { DD_prevent, DD_quarters };
	public short[][][] def_goal = { D62_run, D62_blitz, D53_run };

	// ---- tables read by PlaySelection (buttons 1-6 read rows 0-5, so three plays repeat) ----
	static short[][][] T(short[][] a, short[][] b, short[][] c) { return new[] { a, b, c, a, b, c }; }

	public short[][][] goalLinePlays = T(GL_dive, GL_power, GL_pa);
	public short[][][] iFormPlays = T(IF_iso, IF_toss, IF_pa);
	public short[][][] splitBackPlays = T(SPL_dive, SPL_counter, SPL_pass);
	public short[][][] singleBackPlays = T(SB_run, SB_slant, SB_curl);
	public short[][][] shotgunPlays = T(SG_draw, SG_verts, SG_dig);
	public short[][][] tripsPlays = T(TR_draw, TR_flood, TR_slants);
	public short[][][] spreadPlays = T(SP_jet, SP_verts, SP_quick);
	public short[][][] specialOffPlays = T(FG, PUNT, PUNT_PROT);
	public short[][][] kickoffPlays = T(KO_MID, KO_RIGHT, KO_ONSIDE);
	public short[][][] sixTwoPlays = T(D62_run, D62_blitz, D62_zone);
	public short[][][] fiveThreePlays = T(D53_run, D53_blitz, D53_zone);
	public short[][][] fourFourPlays = T(D44_run, D44_man, D44_zone);
	public short[][][] fourThreePlays = T(D43_cover2, D43_man, D43_blitz);
	public short[][][] threeFourPlays = T(D34_zblitz, D34_cover2, D34_blitz);
	public short[][][] nicklePlays = T(DN_man, DN_cover2, DN_blitz);
	public short[][][] dimePlays = T(DD_prevent, DD_man, DD_quarters);
	public short[][][] specialDefPlays = T(D_FGBLOCK, D_PUNTBLOCK, D_PUNTRET);
	public short[][][] kickReturnPlays = T(D_KR_LEFT, D_KR_MID, D_KR_RIGHT);
}
