/*
 * Stand-in for ArbEqu.dll, the native equation-waveform library that WaveExpress imports in
 * ArbEquInterface.cs (the equation editor's waveform). It is not the original library: it reads the
 * equation file below and works out every point with a small recursive-descent evaluator.
 *
 * The equation file: one statement a line; blank lines and text after '#' are passed over.
 *   name = expr        sets a variable for the lines below it (letters, digits, '_')
 *   marker1 = expr     marker 1 of the point is on where the value is not 0 (marker2 likewise)
 *   expr               the waveform's value at the point (the last such line counts)
 * Each point i of the n asked for is worked out line by line, with t = i / clock (the clock given
 * to arbSetClockVal) and x = i / n. Expressions: numbers, pi, e, + - * / ^ (power), unary minus,
 * comparisons < > <= >= (1 or 0), parentheses, and sin cos tan asin acos atan sinh cosh tanh exp
 * log (natural) log10 sqrt abs sign int floor ceil of one argument.
 * arbMakeWfmEqu returns 0, or the error code it also hands back with the line (1-based) it is on:
 *   1 the file cannot be read (line 0), 2 syntax error, 3 unknown name (a function, or a variable
 *   used before a line sets it), 4 the line gives no number at some point (such as log(0)).
 */
#include <ctype.h>
#include <math.h>
#include <setjmp.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EQU_MAXVARS 64
#define EQU_MAXLINES 1024

enum { N_NUM, N_VAR, N_NEG, N_ADD, N_SUB, N_MUL, N_DIV, N_POW, N_LT, N_GT, N_LE, N_GE, N_FUNC };

typedef struct EQU_NODE
{
	int nKind, nIndex;
	double dbVal;
	struct EQU_NODE *pA, *pB, *pNext;
} EQU_NODE;

typedef struct
{
	const char *pPos;
	jmp_buf jmpErr;
	EQU_NODE *pAll;
	char *sLine;
	size_t nLen;
	int nLine, nVars;
	char sVar[EQU_MAXVARS][32];
} EQU_PARSER;

static const char *s_sFunc[] = { "sin", "cos", "tan", "asin", "acos", "atan", "sinh", "cosh", "tanh", "exp", "log",
	"log10", "sqrt", "abs", "sign", "int", "floor", "ceil" };
static double (*s_pFunc[])(double) = { sin, cos, tan, asin, acos, atan, sinh, cosh, tanh, exp, log, log10, sqrt, fabs,
	NULL, trunc, floor, ceil };

static double s_dbClock = 1.0;

int arbSetClockVal(double p_dbClock)
{
	s_dbClock = p_dbClock;
	return 0;
}

static EQU_NODE *NewNode(EQU_PARSER *p, int p_nKind, EQU_NODE *pA, EQU_NODE *pB)
{
	EQU_NODE *pNode = calloc(1, sizeof(EQU_NODE));
	if (pNode == NULL)
		longjmp(p->jmpErr, 1);
	pNode->nKind = p_nKind;
	pNode->pA = pA;
	pNode->pB = pB;
	pNode->pNext = p->pAll;
	p->pAll = pNode;
	return pNode;
}

static void SkipBlanks(EQU_PARSER *p)
{
	while (*p->pPos == ' ' || *p->pPos == '\t')
		p->pPos++;
}

/* Reads a name into p_sName; returns its length (0 if none). */
static int ReadName(EQU_PARSER *p, char *p_sName)
{
	int n = 0;
	SkipBlanks(p);
	if (!isalpha((unsigned char)*p->pPos))
		return 0;
	while ((isalnum((unsigned char)*p->pPos) || *p->pPos == '_') && n < 31)
		p_sName[n++] = *p->pPos++;
	p_sName[n] = 0;
	return n;
}

static int FindVar(EQU_PARSER *p, const char *p_sName)
{
	int i;
	for (i = 0; i < p->nVars; i++)
		if (strcmp(p->sVar[i], p_sName) == 0)
			return i;
	return -1;
}

static EQU_NODE *ParseCompare(EQU_PARSER *p);

static EQU_NODE *ParsePrimary(EQU_PARSER *p)
{
	char sName[32];
	EQU_NODE *pNode;
	SkipBlanks(p);
	if (*p->pPos == '(')
	{
		p->pPos++;
		pNode = ParseCompare(p);
		SkipBlanks(p);
		if (*p->pPos != ')')
			longjmp(p->jmpErr, 2);
		p->pPos++;
		return pNode;
	}
	if (isdigit((unsigned char)*p->pPos) || *p->pPos == '.')
	{
		char *pEnd;
		pNode = NewNode(p, N_NUM, NULL, NULL);
		pNode->dbVal = strtod(p->pPos, &pEnd);
		if (pEnd == p->pPos)
			longjmp(p->jmpErr, 2);
		p->pPos = pEnd;
		return pNode;
	}
	if (ReadName(p, sName) == 0)
		longjmp(p->jmpErr, 2);
	SkipBlanks(p);
	if (*p->pPos == '(')
	{
		size_t i;
		for (i = 0; i < sizeof(s_sFunc) / sizeof(s_sFunc[0]); i++)
			if (strcmp(s_sFunc[i], sName) == 0)
				break;
		if (i == sizeof(s_sFunc) / sizeof(s_sFunc[0]))
			longjmp(p->jmpErr, 3);
		pNode = NewNode(p, N_FUNC, ParsePrimary(p), NULL);
		pNode->nIndex = (int)i;
		return pNode;
	}
	pNode = NewNode(p, N_NUM, NULL, NULL);
	if (strcmp(sName, "pi") == 0)
		pNode->dbVal = M_PI;
	else if (strcmp(sName, "e") == 0)
		pNode->dbVal = M_E;
	else if ((pNode->nIndex = FindVar(p, sName)) >= 0)
		pNode->nKind = N_VAR;
	else
		longjmp(p->jmpErr, 3);
	return pNode;
}

static EQU_NODE *ParseUnary(EQU_PARSER *p);

/* a ^ b ^ c is a ^ (b ^ c); -a ^ b is -(a ^ b). */
static EQU_NODE *ParsePower(EQU_PARSER *p)
{
	EQU_NODE *pNode = ParsePrimary(p);
	SkipBlanks(p);
	if (*p->pPos == '^')
	{
		p->pPos++;
		return NewNode(p, N_POW, pNode, ParseUnary(p));
	}
	return pNode;
}

static EQU_NODE *ParseUnary(EQU_PARSER *p)
{
	SkipBlanks(p);
	if (*p->pPos == '-' || *p->pPos == '+')
	{
		int bNeg = (*p->pPos++ == '-');
		EQU_NODE *pNode = ParseUnary(p);
		return bNeg ? NewNode(p, N_NEG, pNode, NULL) : pNode;
	}
	return ParsePower(p);
}

static EQU_NODE *ParseTerm(EQU_PARSER *p)
{
	EQU_NODE *pNode = ParseUnary(p);
	for (;;)
	{
		SkipBlanks(p);
		if (*p->pPos != '*' && *p->pPos != '/')
			return pNode;
		pNode = NewNode(p, *p->pPos++ == '*' ? N_MUL : N_DIV, pNode, NULL);
		pNode->pB = ParseUnary(p);
	}
}

static EQU_NODE *ParseSum(EQU_PARSER *p)
{
	EQU_NODE *pNode = ParseTerm(p);
	for (;;)
	{
		SkipBlanks(p);
		if (*p->pPos != '+' && *p->pPos != '-')
			return pNode;
		pNode = NewNode(p, *p->pPos++ == '+' ? N_ADD : N_SUB, pNode, NULL);
		pNode->pB = ParseTerm(p);
	}
}

static EQU_NODE *ParseCompare(EQU_PARSER *p)
{
	EQU_NODE *pNode = ParseSum(p);
	int nKind;
	SkipBlanks(p);
	if (*p->pPos != '<' && *p->pPos != '>')
		return pNode;
	nKind = (*p->pPos == '<') ? N_LT : N_GT;
	if (*++p->pPos == '=')
	{
		nKind = (nKind == N_LT) ? N_LE : N_GE;
		p->pPos++;
	}
	return NewNode(p, nKind, pNode, ParseSum(p));
}

static double Eval(const EQU_NODE *pNode, const double *p_pVar)
{
	double a = pNode->pA ? Eval(pNode->pA, p_pVar) : 0, b = pNode->pB ? Eval(pNode->pB, p_pVar) : 0;
	switch (pNode->nKind)
	{
		case N_NUM: return pNode->dbVal;
		case N_VAR: return p_pVar[pNode->nIndex];
		case N_NEG: return -a;
		case N_ADD: return a + b;
		case N_SUB: return a - b;
		case N_MUL: return a * b;
		case N_DIV: return a / b;
		case N_POW: return pow(a, b);
		case N_LT: return a < b;
		case N_GT: return a > b;
		case N_LE: return a <= b;
		case N_GE: return a >= b;
		default: break;
	}
	if (s_pFunc[pNode->nIndex] == NULL)
		return (a > 0) - (a < 0);
	return s_pFunc[pNode->nIndex](a);
}

/* Statement targets: a variable slot, or one of these. */
#define EQU_VALUE -1
#define EQU_MARKER1 -2
#define EQU_MARKER2 -3

int arbMakeWfmEqu(const char *p_sFileName, int p_nPoints, double *p_pData, int *p_pM1, int *p_pM2, int *p_pErr, int *p_pLine)
{
	EQU_PARSER *p = calloc(1, sizeof(EQU_PARSER));
	EQU_NODE *pExpr[EQU_MAXLINES];
	int nTarget[EQU_MAXLINES], nLineOf[EQU_MAXLINES], nStmts = 0, nErr, i, k;
	double dbVar[EQU_MAXVARS];
	char sPath[4096];
	FILE *pFile;

	for (i = 0; p_sFileName && p_sFileName[i] && i < (int)sizeof(sPath) - 1; i++)
		sPath[i] = (p_sFileName[i] == '\\') ? '/' : p_sFileName[i];
	sPath[i] = 0;
	*p_pErr = 0;
	*p_pLine = 0;
	if (p == NULL || (pFile = fopen(sPath, "r")) == NULL)
	{
		free(p);
		return *p_pErr = 1;
	}
	strcpy(p->sVar[0], "t");
	strcpy(p->sVar[1], "x");
	p->nVars = 2;
	if ((nErr = setjmp(p->jmpErr)) == 0)
	{
		while (getline(&p->sLine, &p->nLen, pFile) != -1)
		{
			char sName[32];
			const char *pStart;
			char *sLine = p->sLine;
			p->nLine++;
			sLine[strcspn(sLine, "#\r\n")] = 0;
			p->pPos = sLine;
			SkipBlanks(p);
			if (*p->pPos == 0)
				continue;
			if (nStmts == EQU_MAXLINES)
				longjmp(p->jmpErr, 2);
			pStart = p->pPos;
			nTarget[nStmts] = EQU_VALUE;
			sName[0] = 0;
			if (ReadName(p, sName) > 0 && (SkipBlanks(p), *p->pPos == '=') && p->pPos[1] != '=')
			{
				p->pPos++;
				if (strcmp(sName, "t") == 0 || strcmp(sName, "x") == 0 || strcmp(sName, "pi") == 0 || strcmp(sName, "e") == 0)
					longjmp(p->jmpErr, 2);
				nTarget[nStmts] = strcmp(sName, "marker1") == 0 ? EQU_MARKER1 : (strcmp(sName, "marker2") == 0 ? EQU_MARKER2
					: FindVar(p, sName));
			}
			else
			{
				p->pPos = pStart;
				sName[0] = 0;
			}
			pExpr[nStmts] = ParseCompare(p);
			SkipBlanks(p);
			if (*p->pPos != 0)
				longjmp(p->jmpErr, 2);
			/* A new variable is known from the next line on. */
			if (nTarget[nStmts] == EQU_VALUE && sName[0])
			{
				if (p->nVars == EQU_MAXVARS)
					longjmp(p->jmpErr, 2);
				strcpy(p->sVar[p->nVars], sName);
				nTarget[nStmts] = p->nVars++;
			}
			nLineOf[nStmts++] = p->nLine;
		}
		for (i = 0; i < p_nPoints; i++)
		{
			dbVar[0] = i / (s_dbClock > 0 ? s_dbClock : 1.0);
			dbVar[1] = (double)i / p_nPoints;
			if (p_pData) p_pData[i] = 0;
			if (p_pM1) p_pM1[i] = 0;
			if (p_pM2) p_pM2[i] = 0;
			for (k = 0; k < nStmts; k++)
			{
				double dbVal = Eval(pExpr[k], dbVar);
				if (!isfinite(dbVal))
				{
					p->nLine = nLineOf[k];
					longjmp(p->jmpErr, 4);
				}
				if (nTarget[k] >= 0)
					dbVar[nTarget[k]] = dbVal;
				else if (nTarget[k] == EQU_VALUE && p_pData)
					p_pData[i] = dbVal;
				else if (nTarget[k] == EQU_MARKER1 && p_pM1)
					p_pM1[i] = (dbVal != 0);
				else if (nTarget[k] == EQU_MARKER2 && p_pM2)
					p_pM2[i] = (dbVal != 0);
			}
		}
	}
	else
	{
		*p_pErr = nErr;
		*p_pLine = p->nLine;
	}
	fclose(pFile);
	free(p->sLine);
	while (p->pAll)
	{
		EQU_NODE *pNext = p->pAll->pNext;
		free(p->pAll);
		p->pAll = pNext;
	}
	free(p);
	return *p_pErr;
}
