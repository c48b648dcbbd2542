/*
 * Stand-in for MakWfm.dll, the native standard-waveform and waveform-math library that
 * WaveExpress imports in CArbStdWfmInterface.cs (called through StdWfmMgr and NewWaveformMath).
 * It is not the original library: each shape is computed here from the INFO_* structures of std.cs.
 *
 * INFO_WFM: the shape is written to samples lStart..lStop of the lSize-point record (the whole record
 * when lStop is out of range), as dblOffset + dblAmp / 2 * shape, the shape running from -1 to +1
 * (dblAmp is peak to peak). lAction is 0 from every caller and is not read.
 * Position of sample i of the m written: u = i * dblCycle / m + dblPhase / 360 cycles (phase in degrees).
 * Square: duty in percent, rise and fall in samples (type 0 linear, else raised cosine).
 * Pulse: delay, 50% width, rise and fall in samples of each cycle; lDirect 0 positive, else negative.
 * Noise: uniform (lNoiseType 0) or normal (else, sigma 1/3, held to +-1), seeded by dblBase.
 * Sinc: lZeroCrossings zero crossings each side of the peak. Exp rise/decay: damp factor k over a cycle.
 * Lorentz: peak at dblTimeDelay / 2 (the middle of a cycle when points = delay * rate * cycles),
 * dblHalfWidth the half width at half height, in seconds at the sample rate passed by ref.
 * Sweep: linear from dblStartFreq to dblStopFreq over dblDuration, repeated (arbMakeWfmSweep_T, declared
 * but never called, is not here). Multi tone: equal sines from dblStartFreq to dblEndFreq every
 * dblToneSpacing, scaled to +-1. A rate of 0 is derived from the
 * points and duration (sweep) and handed back.
 * arbCalcScalar / arbCalcWfm: samples p_nStart..p_nStop, in place, op 0 add, 1 subtract, 2 multiply,
 * 3 divide (a zero divisor leaves the sample as it is); arbCalcWfm takes the other operand from the
 * same index of the second array.
 */
#include <math.h>
#include <stdint.h>
#include <string.h>

#pragma pack(push, 4)
typedef struct { int32_t lAction; double dblAmp; double dblOffset; int32_t lStart; int32_t lStop; int32_t lSize; } INFO_WFM;
#pragma pack(pop)

typedef struct { double dblCycle; double dblPhase; } INFO_SINE, INFO_TRI;
typedef struct { double dblCycle; double dblPhase; double l50Width; double lRiseTime; double lFallTime;
	int32_t lDelay; int32_t lDirect; int32_t lRiseType; int32_t lFallType; } INFO_PULSE;
typedef struct { double dblCycle; double dblPhase; double dblDampFactor; } INFO_EXPRISE;
typedef struct { double dblCycle; double dblPhase; int64_t lZeroCrossings; } INFO_SINC;
typedef struct { double dblCycle; double dblPhase; double lDuty; double lRiseTime; double lFallTime;
	int32_t lRiseType; int32_t lFallType; } INFO_SQUARE;
typedef struct { double dblCycle; double dblPhase; double dblTimeDelay; double dblHalfWidth; } INFO_LORENTZ;
typedef struct { double dblBase; int64_t lNoiseType; } INFO_NOISE;
typedef struct { double dblStartFreq; double dblStopFreq; double dblDuration; } INFO_SWEEP;
typedef struct { double dblStartFreq; double dblEndFreq; double dblToneSpacing; } INFO_MULTITONE;

/* The samples written: returns their count, *p_pFirst the first index. */
static int Span(const INFO_WFM *p_pWfm, int *p_pFirst)
{
	int nFirst = p_pWfm->lStart < 0 ? 0 : p_pWfm->lStart, nLast = p_pWfm->lStop;
	if (nLast >= p_pWfm->lSize || nLast < nFirst)
		nLast = p_pWfm->lSize - 1;
	*p_pFirst = nFirst;
	return nLast - nFirst + 1;
}

static void Put(const INFO_WFM *p_pWfm, double *p_pData, int p_nIndex, double p_dbShape)
{
	p_pData[p_nIndex] = p_pWfm->dblOffset + p_pWfm->dblAmp / 2 * p_dbShape;
}

/* Position of sample i of n in cycles, and its fraction of the cycle. */
static double Cycle(int i, int n, double p_dbCycle, double p_dbPhase)
{
	return (double)i * p_dbCycle / n + p_dbPhase / 360.0;
}

static double Frac(double p_dbVal)
{
	return p_dbVal - floor(p_dbVal);
}

/* 0..1 along an edge: type 0 linear, else raised cosine. */
static double Edge(double x, int p_nType)
{
	return p_nType == 0 ? x : (1 - cos(M_PI * x)) / 2;
}

void arbMakeWfmSine(INFO_WFM *p_pWfm, INFO_SINE *p_pSine, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	for (i = 0; i < n; i++)
		Put(p_pWfm, p_pData, nFirst + i, sin(2 * M_PI * Cycle(i, n, p_pSine->dblCycle, p_pSine->dblPhase)));
}

void arbMakeWfmTriangle(INFO_WFM *p_pWfm, INFO_TRI *p_pTri, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	for (i = 0; i < n; i++)
	{
		double f = Frac(Cycle(i, n, p_pTri->dblCycle, p_pTri->dblPhase));
		Put(p_pWfm, p_pData, nFirst + i, f < 0.25 ? 4 * f : (f < 0.75 ? 2 - 4 * f : 4 * f - 4));
	}
}

/* High from the start of each cycle for lDuty percent of it; the fall ends at the duty point, the rise at the cycle end. */
void arbMakeWfmSquare(INFO_WFM *p_pWfm, INFO_SQUARE *p_pSq, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	double dbPeriod = p_pSq->dblCycle > 0 ? n / p_pSq->dblCycle : n, dbHigh = p_pSq->lDuty / 100 * dbPeriod;
	for (i = 0; i < n; i++)
	{
		double t = Frac(Cycle(i, n, p_pSq->dblCycle, p_pSq->dblPhase)) * dbPeriod, y;
		if (t < dbHigh - p_pSq->lFallTime)
			y = 1;
		else if (t < dbHigh)
			y = 1 - 2 * Edge((t - dbHigh + p_pSq->lFallTime) / p_pSq->lFallTime, p_pSq->lFallType);
		else if (t < dbPeriod - p_pSq->lRiseTime)
			y = -1;
		else
			y = -1 + 2 * Edge((t - dbPeriod + p_pSq->lRiseTime) / p_pSq->lRiseTime, p_pSq->lRiseType);
		Put(p_pWfm, p_pData, nFirst + i, y);
	}
}

void arbMakeWfmPulse(INFO_WFM *p_pWfm, INFO_PULSE *p_pPulse, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	double dbPeriod = p_pPulse->dblCycle > 0 ? n / p_pPulse->dblCycle : n;
	double dbRise = p_pPulse->lDelay, dbFall = dbRise + p_pPulse->lRiseTime / 2 + p_pPulse->l50Width - p_pPulse->lFallTime / 2;
	for (i = 0; i < n; i++)
	{
		double t = Frac(Cycle(i, n, p_pPulse->dblCycle, p_pPulse->dblPhase)) * dbPeriod, y;
		if (t < dbRise)
			y = -1;
		else if (t < dbRise + p_pPulse->lRiseTime)
			y = -1 + 2 * Edge((t - dbRise) / p_pPulse->lRiseTime, p_pPulse->lRiseType);
		else if (t < dbFall)
			y = 1;
		else if (t < dbFall + p_pPulse->lFallTime)
			y = 1 - 2 * Edge((t - dbFall) / p_pPulse->lFallTime, p_pPulse->lFallType);
		else
			y = -1;
		Put(p_pWfm, p_pData, nFirst + i, p_pPulse->lDirect == 0 ? y : -y);
	}
}

void arbMakeWfmNoise(INFO_WFM *p_pWfm, INFO_NOISE *p_pNoise, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	uint64_t nState;
	memcpy(&nState, &p_pNoise->dblBase, sizeof(nState));
	nState ^= 0x9E3779B97F4A7C15ULL;
	for (i = 0; i < n; i++)
	{
		double u1, u2, y;
		nState ^= nState << 13; nState ^= nState >> 7; nState ^= nState << 17;
		u1 = (nState >> 11) * (1.0 / 9007199254740992.0);
		if (p_pNoise->lNoiseType == 0)
			y = 2 * u1 - 1;
		else
		{
			nState ^= nState << 13; nState ^= nState >> 7; nState ^= nState << 17;
			u2 = (nState >> 11) * (1.0 / 9007199254740992.0);
			y = sqrt(-2 * log(1 - u1)) * cos(2 * M_PI * u2) / 3;
			y = y > 1 ? 1 : (y < -1 ? -1 : y);
		}
		Put(p_pWfm, p_pData, nFirst + i, y);
	}
}

void arbMakeWfmSinc(INFO_WFM *p_pWfm, INFO_SINC *p_pSinc, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	for (i = 0; i < n; i++)
	{
		double x = (Frac(Cycle(i, n, p_pSinc->dblCycle, p_pSinc->dblPhase)) - 0.5) * 2 * (double)p_pSinc->lZeroCrossings;
		Put(p_pWfm, p_pData, nFirst + i, x == 0 ? 1 : sin(M_PI * x) / (M_PI * x));
	}
}

static void MakeExp(INFO_WFM *p_pWfm, INFO_EXPRISE *p_pExp, double *p_pData, int p_bDecay)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	double k = p_pExp->dblDampFactor;
	for (i = 0; i < n; i++)
	{
		double f = Frac(Cycle(i, n, p_pExp->dblCycle, p_pExp->dblPhase)), y;
		if (p_bDecay)
			y = (k == 0) ? 1 - f : (exp(-k * f) - exp(-k)) / (1 - exp(-k));
		else
			y = (k == 0) ? f : (1 - exp(-k * f)) / (1 - exp(-k));
		Put(p_pWfm, p_pData, nFirst + i, 2 * y - 1);
	}
}

void arbMakeWfmExpRise(INFO_WFM *p_pWfm, INFO_EXPRISE *p_pExp, double *p_pData)
{
	MakeExp(p_pWfm, p_pExp, p_pData, 0);
}

void arbMakeWfmExpDecay(INFO_WFM *p_pWfm, INFO_EXPRISE *p_pExp, double *p_pData)
{
	MakeExp(p_pWfm, p_pExp, p_pData, 1);
}

void arbMakeWfmLorentz(INFO_WFM *p_pWfm, double *p_pSR, INFO_LORENTZ *p_pLor, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	double dbRate = *p_pSR > 0 ? *p_pSR : 1, dbPeriod = (p_pLor->dblCycle > 0 ? n / p_pLor->dblCycle : n) / dbRate;
	double dbPeak = p_pLor->dblTimeDelay > 0 ? p_pLor->dblTimeDelay / 2 : dbPeriod / 2;
	for (i = 0; i < n; i++)
	{
		double t = Frac(Cycle(i, n, p_pLor->dblCycle, p_pLor->dblPhase)) * dbPeriod, x = (t - dbPeak) / p_pLor->dblHalfWidth;
		Put(p_pWfm, p_pData, nFirst + i, 2 / (1 + x * x) - 1);
	}
}

void arbMakeWfmLorentz_T(INFO_WFM *p_pWfm, double *p_pSR, INFO_LORENTZ *p_pLor, double *p_pData)
{
	arbMakeWfmLorentz(p_pWfm, p_pSR, p_pLor, p_pData);
}

void arbMakeWfmSweep(INFO_WFM *p_pWfm, double *p_pSR, INFO_SWEEP *p_pSweep, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	double dbDur = p_pSweep->dblDuration, f0 = p_pSweep->dblStartFreq, f1 = p_pSweep->dblStopFreq;
	if (*p_pSR <= 0 && dbDur > 0)
		*p_pSR = n / dbDur;
	if (*p_pSR <= 0)
		return;
	if (dbDur <= 0)
		dbDur = n / *p_pSR;
	for (i = 0; i < n; i++)
	{
		double t = fmod(i / *p_pSR, dbDur);
		Put(p_pWfm, p_pData, nFirst + i, sin(2 * M_PI * (f0 * t + (f1 - f0) * t * t / (2 * dbDur))));
	}
}

void arbMakeWfmMultiTone(INFO_WFM *p_pWfm, double *p_pSR, INFO_MULTITONE *p_pTone, double *p_pData)
{
	int i, nFirst, n = Span(p_pWfm, &nFirst);
	double dbMax = 0, dbStep = p_pTone->dblToneSpacing;
	if (*p_pSR <= 0)
		return;
	for (i = 0; i < n; i++)
	{
		double f, y = 0;
		for (f = p_pTone->dblStartFreq; f <= p_pTone->dblEndFreq * (1 + 1e-12); f += dbStep)
		{
			y += sin(2 * M_PI * f * i / *p_pSR);
			if (dbStep <= 0)
				break;
		}
		p_pData[nFirst + i] = y;
		dbMax = fabs(y) > dbMax ? fabs(y) : dbMax;
	}
	for (i = 0; i < n; i++)
		Put(p_pWfm, p_pData, nFirst + i, dbMax > 0 ? p_pData[nFirst + i] / dbMax : 0);
}

static void Calc(int p_nAction, double *p_pData, int i, double p_dbVal)
{
	switch (p_nAction)
	{
		case 0: p_pData[i] += p_dbVal; break;
		case 1: p_pData[i] -= p_dbVal; break;
		case 2: p_pData[i] *= p_dbVal; break;
		case 3: if (p_dbVal != 0) p_pData[i] /= p_dbVal; break;
		default: break;
	}
}

void arbCalcScalar(int p_nAction, double *p_pData, double p_dbVal, int p_nStart, int p_nStop)
{
	int i;
	for (i = p_nStart < 0 ? 0 : p_nStart; i <= p_nStop; i++)
		Calc(p_nAction, p_pData, i, p_dbVal);
}

/* p_dbVal is 0 from the only caller and is not read. */
void arbCalcWfm(int p_nAction, double *p_pData, double *p_pOther, double p_dbVal, int p_nStart, int p_nStop)
{
	int i;
	for (i = p_nStart < 0 ? 0 : p_nStart; i <= p_nStop; i++)
		Calc(p_nAction, p_pData, i, p_pOther[i]);
}
