/*
 * Stand-in for ArbFile.dll, the native waveform-file library that WaveExpress (CFileInterface)
 * and ArbConnect (ArbVisa) import. It is not the original library: it writes plain layouts of
 * its own, one per file-type code, and opens them again with the same clock, points and markers.
 * It also reads any numeric text file in the CSV layouts that the program's CSV prompt offers.
 *
 * File-type codes (Const.cs, CFileManager.FileDecode, CFileManager.FileSave, ArbVisa.ReadFileData2):
 *   0 CSV wfm, 1 CSV pat:
 *       "WFMCSV" (or "PATCSV"), "Clock,<clock>,Points,<n>,DataBit,<bits>", then "value,marker1,marker2" a line.
 *   8 CSV list (what type 10, the scope CSV save, writes; the program loads it with CSV format 5, 2 lines skipped):
 *       "WFMLIST,<n>", "Clock,<clock>,Amplitude,<amp>,Offset,<offset>", then one value a line.
 *   any other code >= 2 (2/3 AWG500 wfm/pat, 4/5 AWG400 wfm/pat, 6 AWG2000 wfm, 9 AWG3000 tfw, 11/12 scope files):
 *       "ARBWFM <type> <n> <clock> <bits> <amp> <offset> <filter>\n", then n native doubles, n bytes of
 *       marker 1, n bytes of marker 2 (type 9: then n 16-bit thumbnail words), then an empty closing line
 *       that the reader skips: a file sent to an AWG ends with a line feed (ArbVisa.WriteArb500).
 *   -1: a file in none of these layouts (the program then asks for its CSV layout).
 * CSV formats (arbLoadCSVData*): 1 volts, 2 time,volt, 3 index,volt, 5 list of volts; items are split on
 * ',', ';', tabs and blanks; lines whose items are not numbers are passed over.
 * Saves return 0, or 47710 (the value ArbVisa tests for) when the file cannot be written.
 * Paths may hold backslashes: they are read as '/'. arbLoadScopeWfmData, declared but never called, is not here.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define ARB_FAIL 47710

typedef struct { int64_t lSize; double dblClock; int64_t lDataBit; } INFO_WFM2;

typedef struct
{
	int nType;
	int64_t nPoints;
	double dbClock;
	int64_t nDataBit;
	double dbAmp, dbOff, dbFilter;
	long nDataPos;
} WFM_HEAD;

static FILE *OpenPath(const char *p_sName, const char *p_sMode)
{
	char sPath[4096];
	size_t i;
	if (p_sName == NULL)
		return NULL;
	for (i = 0; p_sName[i] && i < sizeof(sPath) - 1; i++)
		sPath[i] = (p_sName[i] == '\\') ? '/' : p_sName[i];
	sPath[i] = 0;
	return fopen(sPath, p_sMode);
}

/* Opens the file and reads its header; the stream is left at the first sample. nType -1: unknown. */
static FILE *ReadHead(const char *p_sName, WFM_HEAD *p_pHead)
{
	char sLine[512], sLine2[512];
	long long nPts = 0, nBits = 0;
	FILE *pFile = OpenPath(p_sName, "rb");
	memset(p_pHead, 0, sizeof(*p_pHead));
	p_pHead->nType = -1;
	if (pFile == NULL)
		return NULL;
	if (fgets(sLine, sizeof(sLine), pFile) == NULL)
		return pFile;
	if (strncmp(sLine, "ARBWFM ", 7) == 0)
	{
		if (sscanf(sLine + 7, "%d %lld %lf %lld %lf %lf %lf", &p_pHead->nType, &nPts, &p_pHead->dbClock, &nBits,
			&p_pHead->dbAmp, &p_pHead->dbOff, &p_pHead->dbFilter) != 7)
			p_pHead->nType = -1;
	}
	else if ((strncmp(sLine, "WFMCSV", 6) == 0 || strncmp(sLine, "PATCSV", 6) == 0) && fgets(sLine2, sizeof(sLine2), pFile))
	{
		if (sscanf(sLine2, "Clock,%lf,Points,%lld,DataBit,%lld", &p_pHead->dbClock, &nPts, &nBits) == 3)
			p_pHead->nType = (sLine[0] == 'W') ? 0 : 1;
	}
	else if (sscanf(sLine, "WFMLIST,%lld", &nPts) == 1 && fgets(sLine2, sizeof(sLine2), pFile))
	{
		if (sscanf(sLine2, "Clock,%lf,Amplitude,%lf,Offset,%lf", &p_pHead->dbClock, &p_pHead->dbAmp, &p_pHead->dbOff) == 3)
			p_pHead->nType = 8;
	}
	if (nPts < 0)
		p_pHead->nType = -1;
	p_pHead->nPoints = nPts;
	p_pHead->nDataBit = nBits;
	p_pHead->nDataPos = ftell(pFile);
	return pFile;
}

/* Splits a text line into numbers; returns how many leading items are numbers (at most p_nMax). */
static int SplitNumbers(char *p_sLine, double *p_pVal, int p_nMax)
{
	int nCount = 0;
	char *pPos = p_sLine;
	while (nCount < p_nMax)
	{
		char *pEnd;
		pPos += strspn(pPos, ",; \t\r\n");
		if (*pPos == 0)
			break;
		p_pVal[nCount] = strtod(pPos, &pEnd);
		if (pEnd == pPos || (*pEnd && !strchr(",; \t\r\n", *pEnd)))
			break;
		nCount++;
		pPos = pEnd;
	}
	return nCount;
}

/* Reads the samples after the header into the first p_nCount entries of the arrays (NULL arrays are skipped). */
static int ReadSamples(FILE *p_pFile, const WFM_HEAD *p_pHead, int64_t p_nCount, double *p_pData, int *p_pM1, int *p_pM2)
{
	int64_t i;
	char sLine[512];
	double dbItem[3];
	size_t n = (size_t)p_nCount;
	unsigned char *pMark;
	int k, nRet;
	if (p_pHead->nType == 0 || p_pHead->nType == 1 || p_pHead->nType == 8)
	{
		for (i = 0; i < p_nCount; i++)
		{
			int nItems;
			if (fgets(sLine, sizeof(sLine), p_pFile) == NULL)
				return ARB_FAIL;
			nItems = SplitNumbers(sLine, dbItem, 3);
			if (nItems < 1)
				return ARB_FAIL;
			if (p_pData) p_pData[i] = dbItem[0];
			if (p_pM1) p_pM1[i] = (nItems > 1) ? (int)dbItem[1] : 0;
			if (p_pM2) p_pM2[i] = (nItems > 2) ? (int)dbItem[2] : 0;
		}
		return 0;
	}
	pMark = malloc(n + 1);
	nRet = (pMark == NULL) ? ARB_FAIL : 0;
	if (nRet == 0 && p_pData && fread(p_pData, sizeof(double), n, p_pFile) != n)
		nRet = ARB_FAIL;
	for (k = 0; k < 2 && nRet == 0; k++)
	{
		int *pMarker = k ? p_pM2 : p_pM1;
		fseek(p_pFile, p_pHead->nDataPos + (long)(p_pHead->nPoints * (sizeof(double) + k)), SEEK_SET);
		if (fread(pMark, 1, n, p_pFile) != n)
			nRet = ARB_FAIL;
		for (i = 0; pMarker && nRet == 0 && i < p_nCount; i++)
			pMarker[i] = pMark[i];
	}
	free(pMark);
	return nRet;
}

static int WriteBinary(int p_nType, const char *p_sName, const INFO_WFM2 *p_pInfo, const double *p_pData, const int *p_pM1,
	const int *p_pM2, double p_dbAmp, double p_dbOff, double p_dbFilter, const uint16_t *p_pThumb)
{
	int64_t i, nSize = p_pInfo->lSize;
	FILE *pFile;
	if (nSize <= 0 || p_pData == NULL || (pFile = OpenPath(p_sName, "wb")) == NULL)
		return ARB_FAIL;
	fprintf(pFile, "ARBWFM %d %lld %.17g %lld %.17g %.17g %.17g\n", p_nType, (long long)nSize, p_pInfo->dblClock,
		(long long)p_pInfo->lDataBit, p_dbAmp, p_dbOff, p_dbFilter);
	fwrite(p_pData, sizeof(double), (size_t)nSize, pFile);
	for (i = 0; i < nSize; i++)
		fputc(p_pM1 ? (p_pM1[i] != 0) : 0, pFile);
	for (i = 0; i < nSize; i++)
		fputc(p_pM2 ? (p_pM2[i] != 0) : 0, pFile);
	if (p_pThumb)
		fwrite(p_pThumb, sizeof(uint16_t), (size_t)nSize, pFile);
	fputc('\n', pFile);
	return fclose(pFile) == 0 ? 0 : ARB_FAIL;
}

static int WriteCsv(int p_nType, const char *p_sName, const INFO_WFM2 *p_pInfo, const double *p_pData, const int *p_pM1,
	const int *p_pM2)
{
	int64_t i, nSize = p_pInfo->lSize;
	FILE *pFile;
	if (nSize <= 0 || p_pData == NULL || (pFile = OpenPath(p_sName, "w")) == NULL)
		return ARB_FAIL;
	fprintf(pFile, "%s\nClock,%.17g,Points,%lld,DataBit,%lld\n", p_nType == 1 ? "PATCSV" : "WFMCSV", p_pInfo->dblClock,
		(long long)nSize, (long long)p_pInfo->lDataBit);
	for (i = 0; i < nSize; i++)
		fprintf(pFile, "%.17g,%d,%d\n", p_pData[i], p_pM1 ? (p_pM1[i] != 0) : 0, p_pM2 ? (p_pM2[i] != 0) : 0);
	return fclose(pFile) == 0 ? 0 : ARB_FAIL;
}

static int WriteList(const char *p_sName, const INFO_WFM2 *p_pInfo, const double *p_pData, double p_dbAmp, double p_dbOff)
{
	int64_t i, nSize = p_pInfo->lSize;
	FILE *pFile;
	if (nSize <= 0 || p_pData == NULL || (pFile = OpenPath(p_sName, "w")) == NULL)
		return ARB_FAIL;
	fprintf(pFile, "WFMLIST,%lld\nClock,%.17g,Amplitude,%.17g,Offset,%.17g\n", (long long)nSize, p_pInfo->dblClock,
		p_dbAmp, p_dbOff);
	for (i = 0; i < nSize; i++)
		fprintf(pFile, "%.17g\n", p_pData[i]);
	return fclose(pFile) == 0 ? 0 : ARB_FAIL;
}

int arbCheckFileFormat(const char *p_sName, int *p_pType)
{
	WFM_HEAD sHead;
	FILE *pFile = ReadHead(p_sName, &sHead);
	*p_pType = sHead.nType;
	if (pFile == NULL)
		return ARB_FAIL;
	fclose(pFile);
	return 0;
}

/* The type found in the file replaces *p_pType, whatever the caller passed in. */
int arbLoadWfmDataSize(int *p_pType, const char *p_sName, INFO_WFM2 *p_pInfo)
{
	WFM_HEAD sHead;
	FILE *pFile = ReadHead(p_sName, &sHead);
	if (pFile)
		fclose(pFile);
	*p_pType = sHead.nType;
	if (sHead.nType < 0)
	{
		p_pInfo->lSize = 0;
		return ARB_FAIL;
	}
	p_pInfo->lSize = sHead.nPoints;
	p_pInfo->dblClock = sHead.dbClock;
	p_pInfo->lDataBit = sHead.nDataBit;
	return 0;
}

/* Fills as many points as both the file and p_pInfo->lSize (the size the caller's arrays were made with) hold.
   The layout is the one the file's header names; p_nType, the type the size call returned, is not needed.
   p_nSkip, the CSV header lines the callers expect, is not needed: each layout says where its samples start. */
int arbLoadWfmData(int p_nType, const char *p_sName, INFO_WFM2 *p_pInfo, double *p_pData, int *p_pM1, int *p_pM2,
	int64_t p_nSkip)
{
	WFM_HEAD sHead;
	int nRet;
	int64_t nCount;
	FILE *pFile = ReadHead(p_sName, &sHead);
	if (pFile == NULL || sHead.nType < 0)
	{
		if (pFile)
			fclose(pFile);
		return ARB_FAIL;
	}
	nCount = sHead.nPoints < p_pInfo->lSize ? sHead.nPoints : p_pInfo->lSize;
	if (nCount < 0)
		nCount = 0;
	nRet = ReadSamples(pFile, &sHead, nCount, p_pData, p_pM1, p_pM2);
	fclose(pFile);
	p_pInfo->dblClock = sHead.dbClock;
	p_pInfo->lDataBit = sHead.nDataBit;
	return nRet;
}

/* Reads a text file in CSV format p_nFormat; counts every sample, stores at most p_nMax of them (arrays may be NULL).
   A skipped line "Clock,<value>" gives the clock; format 2 takes it from the time column. Returns -1 if unreadable. */
static int64_t ReadCsv(const char *p_sName, int p_nFormat, int p_bMarker, int p_nSkipLines, int p_nSkipItems,
	double *p_pData, int *p_pM1, int *p_pM2, int64_t p_nMax, double *p_pClock)
{
	char *sLine = NULL;
	size_t nLen = 0;
	int64_t nCount = 0, nLine = 0;
	double dbItem[64], dbTime0 = 0, dbTimeN = 0;
	int nFirst = p_nSkipItems + ((p_nFormat == 2 || p_nFormat == 3) ? 1 : 0);
	int nNeed = nFirst + 1 + (p_bMarker ? 2 : 0);
	FILE *pFile = OpenPath(p_sName, "r");
	if (pFile == NULL)
		return -1;
	if (nNeed > 64)
		nNeed = 64;
	while (getline(&sLine, &nLen, pFile) != -1)
	{
		if (nLine++ < p_nSkipLines)
		{
			sscanf(sLine, "Clock,%lf", p_pClock);
			continue;
		}
		if (SplitNumbers(sLine, dbItem, nNeed) < nNeed)
			continue;
		if (nCount == 0)
			dbTime0 = dbItem[p_nSkipItems];
		dbTimeN = dbItem[p_nSkipItems];
		if (nCount < p_nMax)
		{
			if (p_pData) p_pData[nCount] = dbItem[nFirst];
			if (p_pM1) p_pM1[nCount] = p_bMarker ? (int)dbItem[nFirst + 1] : 0;
			if (p_pM2) p_pM2[nCount] = p_bMarker ? (int)dbItem[nFirst + 2] : 0;
		}
		nCount++;
	}
	free(sLine);
	fclose(pFile);
	if (p_nFormat == 2 && nCount > 1 && dbTimeN > dbTime0)
		*p_pClock = (nCount - 1) / (dbTimeN - dbTime0);
	return nCount;
}

int arbLoadCSVDataSize(int *p_pFormat, const char *p_sName, INFO_WFM2 *p_pInfo, short p_bMarker, short p_nSkipLines,
	short p_nSkipItems)
{
	double dbClock = p_pInfo->dblClock;
	int64_t nCount = ReadCsv(p_sName, *p_pFormat, p_bMarker, p_nSkipLines, p_nSkipItems, NULL, NULL, NULL, 0, &dbClock);
	p_pInfo->lSize = nCount > 0 ? nCount : 0;
	p_pInfo->dblClock = dbClock;
	return nCount > 0 ? 0 : ARB_FAIL;
}

int arbLoadCSVData(int p_nFormat, const char *p_sName, INFO_WFM2 *p_pInfo, double *p_pData, int *p_pM1, int *p_pM2,
	short p_bMarker, short p_nSkipLines, short p_nSkipItems)
{
	double dbClock = p_pInfo->dblClock;
	int64_t nCount = ReadCsv(p_sName, p_nFormat, p_bMarker, p_nSkipLines, p_nSkipItems, p_pData, p_pM1, p_pM2,
		p_pInfo->lSize, &dbClock);
	p_pInfo->dblClock = dbClock;
	return nCount > 0 ? 0 : ARB_FAIL;
}

/* Types 0 and 1 are written as CSV, 8 and 10 as a CSV list, any other code >= 2 in the binary layout. */
int arbSaveWfmData(int p_nType, const char *p_sName, INFO_WFM2 *p_pInfo, const double *p_pData, const int *p_pM1,
	const int *p_pM2)
{
	if (p_nType == 0 || p_nType == 1)
		return WriteCsv(p_nType, p_sName, p_pInfo, p_pData, p_pM1, p_pM2);
	if (p_nType == 8 || p_nType == 10)
		return WriteList(p_sName, p_pInfo, p_pData, 0, 0);
	if (p_nType < 0)
		return ARB_FAIL;
	return WriteBinary(p_nType, p_sName, p_pInfo, p_pData, p_pM1, p_pM2, 0, 0, 0, NULL);
}

int arbSave2000WfmData(double p_dbAmp, double p_dbOff, const char *p_sName, INFO_WFM2 *p_pInfo, const double *p_pData,
	const int *p_pM1, const int *p_pM2)
{
	return WriteBinary(6, p_sName, p_pInfo, p_pData, p_pM1, p_pM2, p_dbAmp, p_dbOff, 0, NULL);
}

/* The 3000-series file has no markers; they load as 0. */
int arbSave3000WfmData(const char *p_sName, INFO_WFM2 *p_pInfo, const double *p_pData, const uint16_t *p_pThumb)
{
	return WriteBinary(9, p_sName, p_pInfo, p_pData, NULL, NULL, 0, 0, 0, p_pThumb);
}

int arbSaveScopeCsvWfmData(const char *p_sName, INFO_WFM2 *p_pInfo, const double *p_pData, double p_dbAmp, double p_dbOff)
{
	return WriteList(p_sName, p_pInfo, p_pData, p_dbAmp, p_dbOff);
}

/* Saves samples read from an AWG2000 in volts as a file of type p_nType, scaled back to -1..+1 by the
   amplitude (peak to peak) and offset, and held within those limits. */
int64_t arbSaveA2000ToA2000(int p_nType, const char *p_sName, const float *p_pData, double p_dbClock, double p_dbAmp,
	double p_dbOff, double p_dbFilter, int64_t p_nSize, const int *p_pM1, const int *p_pM2)
{
	INFO_WFM2 sInfo = { p_nSize, p_dbClock, 0 };
	double *pNorm;
	int64_t i;
	int nRet;
	if (p_nSize <= 0 || p_pData == NULL || (pNorm = malloc((size_t)p_nSize * sizeof(double))) == NULL)
		return ARB_FAIL;
	for (i = 0; i < p_nSize; i++)
	{
		double dbVal = (p_dbAmp > 0) ? (p_pData[i] - p_dbOff) / (p_dbAmp / 2) : p_pData[i];
		pNorm[i] = dbVal > 1 ? 1 : (dbVal < -1 ? -1 : dbVal);
	}
	nRet = WriteBinary(p_nType, p_sName, &sInfo, pNorm, p_pM1, p_pM2, p_dbAmp, p_dbOff, p_dbFilter, NULL);
	free(pNorm);
	return nRet;
}
