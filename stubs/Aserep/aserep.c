/*
 * Stand-in for the refrigerant-property library Aserep64.dll. It exports only the entry points
 * that BrireBex.SelectObjects.Refrigerant calls through src/SelectConfiguration/Aserep.cs, with
 * the signatures declared there (strings as UTF-8 char*, ref double as double*, StringBuilder
 * as a char buffer). Units: temperature °C, pressure bar absolute, enthalpy kJ/kg, specific
 * volume m³/kg; saturated liquid at 0 °C has h = 200.
 *
 * Each fluid is read from "<name>.REF" in the folder given to ILK_Set_Fluids: plain text,
 * one key=value a line, '#' starts a comment, unknown keys are ignored.
 *   M      molar mass, g/mol
 *   Tc     critical temperature, °C        pc     critical pressure, bar
 *   Zc     critical compressibility pc·vc/(R·Tc)
 *   omega  acentric factor
 *   Tb     bubble temperature at pb, °C    pb     its pressure, bar (default 1.01325)
 *   glide  dew minus bubble temperature at pb, K (default 0)
 *   cpV    ideal-gas heat capacity of the vapour, kJ/(kg K)
 *   cpL    heat capacity of the liquid, kJ/(kg K)
 *
 * Model: each saturation line is an Antoine fit ln p = A - B/(T + C) through three points: the
 * (Tb, pb) point, the point the acentric factor defines (T = 0.7·Tc, p = pc·10^(-1-omega)) and
 * the critical point. The dew line runs through the same pressures, its temperatures raised by
 * the glide, which shrinks towards the critical point as ((Tc - T)/(Tc - Tb))^0.4. Vapour and gas
 * (CO2 above its critical point too) follow the Peng-Robinson law with constant ideal-gas cp;
 * liquid has constant cp and the Rackett volume. The latent heat at 0 °C from Clausius-Clapeyron
 * fixes the vapour's enthalpy relative to the liquid.
 */
#include <math.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define T0 273.15
#define RU 8.314462618
#define MAX_FLUIDS 16

typedef struct
{
    char name[64];
    double M, Tc, pc, Zc, omega, Tb, pb, glide, cpV, cpL; /* K, kPa internally */
    double R, ac, b, kappa;                             /* Peng-Robinson, per kg */
    double A[2], B[2], C[2];                            /* Antoine: [0] bubble, [1] dew; ln(p/kPa), T in K */
    double pA, H0;                                      /* ideal-gas reference at 0 °C and pA */
} Fluid;

static char folder[1024];
static Fluid fluids[MAX_FLUIDS];
static int nfluids;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void antoine(double T1, double y1, double T2, double y2, double T3, double y3, double *A, double *B, double *C)
{
    double k = (y2 - y1) / (y3 - y1) * (T3 - T1) / (T2 - T1);
    *C = (T3 - k * T2) / (k - 1.0);
    *B = (y2 - y1) / (1.0 / (T1 + *C) - 1.0 / (T2 + *C));
    *A = y1 + *B / (T1 + *C);
}

static double psat(const Fluid *f, int dew, double T)
{
    return exp(f->A[dew] - f->B[dew] / (T + f->C[dew]));
}

static double tsat(const Fluid *f, int dew, double p)
{
    return f->B[dew] / (f->A[dew] - log(p)) - f->C[dew];
}

/* Shift of the dew line above the bubble line at bubble temperature T. */
static double glide(const Fluid *f, double T)
{
    return T < f->Tc ? f->glide * pow((f->Tc - T) / (f->Tc - f->Tb), 0.4) : 0.0;
}

static double vliq(const Fluid *f, double T)
{
    double tr = T < f->Tc ? 1.0 - T / f->Tc : 0.0;
    return f->R * f->Tc / f->pc * pow(f->Zc, 1.0 + pow(tr, 2.0 / 7.0));
}

/* Peng-Robinson gas root at T (K), p (kPa): volume and enthalpy departure from the ideal gas. */
static void gas(const Fluid *f, double T, double p, double *v, double *hdep)
{
    double sq = 1.0 + f->kappa * (1.0 - sqrt(T / f->Tc));
    double a = f->ac * sq * sq;
    double dadT = -f->ac * f->kappa * sq / sqrt(T * f->Tc);
    double RT = f->R * T;
    double A = a * p / (RT * RT), B = f->b * p / RT;
    double a2 = B - 1.0, a1 = A - 3.0 * B * B - 2.0 * B, a0 = -(A * B - B * B - B * B * B);
    double pp = a1 - a2 * a2 / 3.0, q = 2.0 * a2 * a2 * a2 / 27.0 - a2 * a1 / 3.0 + a0;
    double disc = q * q / 4.0 + pp * pp * pp / 27.0, t;
    if (disc > 0.0)
    {
        t = cbrt(-q / 2.0 + sqrt(disc)) + cbrt(-q / 2.0 - sqrt(disc));
    }
    else
    {
        t = 2.0 * sqrt(-pp / 3.0) * cos(acos(1.5 * q / pp * sqrt(-3.0 / pp)) / 3.0);
    }
    double Z = t - a2 / 3.0;
    double lg = log((Z + (1.0 + M_SQRT2) * B) / (Z + (1.0 - M_SQRT2) * B)) / (2.0 * M_SQRT2 * f->b);
    *v = Z * RT / p;
    *hdep = RT * (Z - 1.0) + (T * dadT - a) * lg;
}

static double hliq(const Fluid *f, double T)
{
    return 200.0 + f->cpL * (T - T0);
}

static double hvap(const Fluid *f, double T, double p)
{
    double v, hd;
    gas(f, T, p, &v, &hd);
    return f->H0 + f->cpV * (T - T0) + hd;
}

static int load(Fluid *f, const char *name)
{
    char path[1200], line[256], key[64];
    double val;
    snprintf(path, sizeof path, "%s%s.REF", folder, name);
    FILE *in = fopen(path, "r");
    if (!in)
    {
        return 0;
    }
    memset(f, 0, sizeof *f);
    snprintf(f->name, sizeof f->name, "%s", name);
    f->pb = 1.01325;
    while (fgets(line, sizeof line, in))
    {
        if (sscanf(line, " %63[^=# ] = %lf", key, &val) != 2)
        {
            continue;
        }
        double *dst = !strcmp(key, "M") ? &f->M : !strcmp(key, "Tc") ? &f->Tc : !strcmp(key, "pc") ? &f->pc
            : !strcmp(key, "Zc") ? &f->Zc : !strcmp(key, "omega") ? &f->omega : !strcmp(key, "Tb") ? &f->Tb
            : !strcmp(key, "pb") ? &f->pb : !strcmp(key, "glide") ? &f->glide : !strcmp(key, "cpV") ? &f->cpV
            : !strcmp(key, "cpL") ? &f->cpL : NULL;
        if (dst)
        {
            *dst = val;
        }
    }
    fclose(in);
    f->Tc += T0;
    f->Tb += T0;
    f->pc *= 100.0;
    f->pb *= 100.0;
    f->R = RU / f->M;
    f->ac = 0.45724 * f->R * f->R * f->Tc * f->Tc / f->pc;
    f->b = 0.07780 * f->R * f->Tc / f->pc;
    f->kappa = 0.37464 + 1.54226 * f->omega - 0.26992 * f->omega * f->omega;

    double T7 = 0.7 * f->Tc, p7 = f->pc * pow(10.0, -1.0 - f->omega);
    antoine(f->Tb, log(f->pb), T7, log(p7), f->Tc, log(f->pc), &f->A[0], &f->B[0], &f->C[0]);
    antoine(f->Tb + f->glide, log(f->pb), T7 + glide(f, T7), log(p7), f->Tc, log(f->pc), &f->A[1], &f->B[1], &f->C[1]);

    /* Saturated vapour at dew temperature 0 °C: h = h_L(bubble) + latent heat (Clausius-Clapeyron). */
    double v, hd;
    f->pA = psat(f, 1, T0);
    double TB = tsat(f, 0, f->pA);
    gas(f, T0, f->pA, &v, &hd);
    double L = T0 * (v - vliq(f, TB)) * f->pA * f->B[1] / ((T0 + f->C[1]) * (T0 + f->C[1]));
    f->H0 = hliq(f, TB) + L - hd;
    return 1;
}

static const Fluid *fluid(const char *name)
{
    const Fluid *f = NULL;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < nfluids && !f; i++)
    {
        if (!strcmp(fluids[i].name, name))
        {
            f = &fluids[i];
        }
    }
    if (!f && nfluids < MAX_FLUIDS && load(&fluids[nfluids], name))
    {
        f = &fluids[nfluids++];
    }
    pthread_mutex_unlock(&lock);
    return f;
}

void ILK_Set_Fluids(const char *path)
{
    pthread_mutex_lock(&lock);
    snprintf(folder, sizeof folder - 1, "%s", path);
    for (char *c = folder; *c; c++)
    {
        if (*c == '\\')
        {
            *c = '/';
        }
    }
    size_t n = strlen(folder);
    if (n && folder[n - 1] != '/')
    {
        strcpy(folder + n, "/");
    }
    nfluids = 0;
    pthread_mutex_unlock(&lock);
}

void library_version(char *output)
{
    strcpy(output, "Aserep stand-in 1.0");
}

int ILK_p_D(const char *refr, double T, double *pD)
{
    const Fluid *f = fluid(refr);
    *pD = f ? psat(f, 1, T + T0) / 100.0 : NAN;
    return f == NULL;
}

int ILK_p_B(const char *refr, double T, double *pB)
{
    const Fluid *f = fluid(refr);
    *pB = f ? psat(f, 0, T + T0) / 100.0 : NAN;
    return f == NULL;
}

void ILK_t_D(const char *refr, double p, double *T)
{
    const Fluid *f = fluid(refr);
    *T = f ? tsat(f, 1, p * 100.0) - T0 : NAN;
}

void ILK_t_B(const char *refr, double p, double *T)
{
    const Fluid *f = fluid(refr);
    *T = f ? tsat(f, 0, p * 100.0) - T0 : NAN;
}

void ILK_h_L(const char *refr, double T, double *h)
{
    const Fluid *f = fluid(refr);
    *h = f ? hliq(f, T + T0) : NAN;
}

void ILK_h_V(const char *refr, double T, double p, double *h)
{
    const Fluid *f = fluid(refr);
    *h = f ? hvap(f, T + T0, p * 100.0) : NAN;
}

void ILK_V_V(const char *refr, double T, double p, double *v)
{
    const Fluid *f = fluid(refr);
    double hd;
    if (f)
    {
        gas(f, T + T0, p * 100.0, v, &hd);
    }
    else
    {
        *v = NAN;
    }
}

/* Temperature and volume at enthalpy h and pressure p: liquid, two-phase (below the critical
 * pressure) or vapour/gas. Returns the temperature. */
double Tv_hp(const char *refr, double h, double p, double *T, double *v)
{
    const Fluid *f = fluid(refr);
    if (!f)
    {
        *T = *v = NAN;
        return NAN;
    }
    double hd, lo = 150.0, hi = 1000.0;
    p *= 100.0;
    if (p < f->pc)
    {
        double TB = tsat(f, 0, p), TD = tsat(f, 1, p);
        double hl = hliq(f, TB), hv = hvap(f, TD, p);
        if (h <= hl)
        {
            *T = T0 + (h - 200.0) / f->cpL;
            *v = vliq(f, *T);
            *T -= T0;
            return *T;
        }
        if (h < hv)
        {
            double x = (h - hl) / (hv - hl), vv;
            gas(f, TD, p, &vv, &hd);
            *T = TB + x * (TD - TB) - T0;
            *v = vliq(f, TB) + x * (vv - vliq(f, TB));
            return *T;
        }
        lo = TD;
    }
    for (int i = 0; i < 60; i++)
    {
        double mid = (lo + hi) / 2.0;
        if (hvap(f, mid, p) < h)
        {
            lo = mid;
        }
        else
        {
            hi = mid;
        }
    }
    gas(f, lo, p, v, &hd);
    *T = lo - T0;
    return *T;
}

/* Critical point of CO2 (R744.REF): p bar, v m³/kg, T °C; x is left as passed. */
void KRITCO2(double *p, double *v, double *T, double *x)
{
    const Fluid *f = fluid("R744");
    (void)x;
    *p = f ? f->pc / 100.0 : NAN;
    *T = f ? f->Tc - T0 : NAN;
    *v = f ? f->Zc * f->R * f->Tc / f->pc : NAN;
}
