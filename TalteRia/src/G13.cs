#define DotNET
using System.Runtime.InteropServices;

namespace TalteRia
{
  static public partial class G13
  {
    #region Imports

#if DotNET
    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13AAFT")] static extern 
    void G13AAFT32 ( [In] double[] x, ref int nx, ref int nd, ref int nds, ref int ns, [Out] double[] xd, out int nxd, byte[] errbuf, int errbuf_len, ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13AAFT")] static extern 
    void G13AAFT64 ( [In] double[] x, ref int nx, ref int nd, ref int nds, ref int ns, [Out] double[] xd, out int nxd, byte[] errbuf, ref int ifail, long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13ABFT")] static extern 
    void G13ABFT32 ( [In] double[] x, ref int nx, ref int nk, out double xm, out double xv, [Out] double[] r, out double stat, byte[] errbuf, int errbuf_len, ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13ABFT")] static extern 
    void G13ABFT64 ( [In] double[] x, ref int nx, ref int nk, out double xm, out double xv, [Out] double[] r, out double stat, byte[] errbuf, ref int ifail, long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13ACFT")] static extern 
    void G13ACFT32 ( [In] double[] r, ref int nk, ref int nl, [Out] double[] p, [Out] double[] v, [Out] double[] ar, out int nvl, byte[] errbuf, int errbuf_len, ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13ACFT")] static extern 
    void G13ACFT64 ( [In] double[] r, ref int nk, ref int nl, [Out] double[] p, [Out] double[] v, [Out] double[] ar, out int nvl, byte[] errbuf, ref int ifail, long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13ADFT")] static extern 
    void G13ADFT32 (ref int iemode, [In] int[] mr, [In] double[] r, ref int nk, ref double xv, ref int npar, [Out] double[] wa, ref int nwa, [Out] double[] par, out double rv, [Out] int[] isf, byte[] errbuf, int errbuf_len, ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13ADFT")] static extern 
    void G13ADFT64 ( ref int iemode , [In] int[] mr , [In] double[] r , ref int nk , ref double xv , ref int npar , [Out] double[] wa , ref int nwa , [Out] double[] par , out double rv , [Out] int[] isf , byte[] errbuf , ref int ifail , long errbuf_len );

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13AFFT")] static extern 
    void G13AFFT32 (ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH32 print_rech , [In] int[] mr , [In] [Out] double[] par , ref int npar , ref double c , ref int kfc , [In] double[] x , ref int nx , out double s , out int ndf , [Out] double[] sd , ref int nppc , [Out] double[,] cm , ref int ldcm , [Out] double[] st , out int nst , ref int kpiv , ref int nit , out int itc , [Out] int[] isf , [Out] double[] res , ref int ires , out int nres , ref int nadv , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13AFFT")] static extern 
    void G13AFFT64 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH64 print_rech , [In] int[] mr , [In] [Out] double[] par , ref int npar , ref double c , ref int kfc , [In] double[] x , ref int nx , out double s , out int ndf , [Out] double[] sd , ref int nppc , [Out] double[,] cm , ref int ldcm , [Out] double[] st , out int nst , ref int kpiv , ref int nit , out int itc , [Out] int[] isf , [Out] double[] res , ref int ires , out int nres , ref int nadv , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13AGFT")] static extern 
    void G13AGFT32 ( ref int iemode , [In] [Out] double[] st , ref int nst , [In] int[] mr , [In] double[] par , ref int npar , ref double c , [In] double[] anx , ref int nuv , [Out] double[] anexr , [Out] double[] wa , ref int nwa , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13AGFT")] static extern 
    void G13AGFT64 ( ref int iemode , [In] [Out] double[] st , ref int nst , [In] int[] mr , [In] double[] par , ref int npar , ref double c , [In] double[] anx , ref int nuv , [Out] double[] anexr , [Out] double[] wa , ref int nwa , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13AHFT")] static extern 
    void G13AHFT32 ( ref int iemode , [In] double[] st , ref int nst , [In] int[] mr , [In] double[] par , ref int npar , ref double c , ref double rms , ref int nfv , [Out] double[] fva , [Out] double[] fsd , [Out] double[] wa , ref int nwa , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13AHFT")] static extern 
    void G13AHFT64 ( ref int iemode , [In] double[] st , ref int nst , [In] int[] mr , [In] double[] par , ref int npar , ref double c , ref double rms , ref int nfv , [Out] double[] fva , [Out] double[] fsd , [Out] double[] wa , ref int nwa , byte[] errbuf , ref int ifail , long errbuf_len);


 
    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13ASFT")] static extern 
    void G13ASFT32 (ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH32 print_rech , ref int iemode , ref int n , [In] double[] v , [In] int[] mr , ref int m , [In] double[] par , ref int npar , ref int ishow , ref int nadv , [Out] double[] r , [Out] double[,] rcm , ref int ldrcm , out double chi , out int idf , out double siglev , [Out] int[] iw , ref int liw , [Out] double[] work , ref int lwork , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13ASFT")] static extern 
    void G13ASFT64 (ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH64 print_rech , ref int iemode , ref int n , [In] double[] v , [In] int[] mr , ref int m , [In] double[] par , ref int npar , ref int ishow , ref int nadv , [Out] double[] r , [Out] double[,] rcm , ref int ldrcm , out double chi , out int idf , out double siglev , [Out] int[] iw , ref int liw , [Out] double[] work , ref int lwork , byte[] errbuf , ref int ifail , long errbuf_len);



    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13BBFT")] static extern 
    void G13BBFT32 ( ref int iemode , [In] double[] y , ref int ny , [In] int[] mr , ref int nmr , [In] double[] par , ref int npar , ref double cy , [Out] double[] wa , ref int iwa , [Out] double[] b , ref int nb , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13BBFT")] static extern 
    void G13BBFT64 ( ref int iemode , [In] double[] y , ref int ny , [In] int[] mr , ref int nmr , [In] double[] par , ref int npar , ref double cy , [Out] double[] wa , ref int iwa , [Out] double[] b , ref int nb , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13BCFT")] static extern 
    void G13BCFT32 ( [In] double[] x , [In] double[] y , ref int nxy , ref int nl , out double s , out double r0 , [Out] double[] r , out double stat , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13BCFT")] static extern 
    void G13BCFT64 ( [In] double[] x , [In] double[] y , ref int nxy , ref int nl , out double s , out double r0 , [Out] double[] r , out double stat , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13BDFT")] static extern 
    void G13BDFT32 ( ref int iemode , ref double r0 , [In] double[] r , ref int nl , [In] int[] nna , ref double s , ref int nwds , [Out] double[] wa , ref int iwa , [Out] double[] wds , [Out] int[] isf , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13BDFT")] static extern 
    void G13BDFT64 ( ref int iemode , ref double r0 , [In] double[] r , ref int nl , [In] int[] nna , ref double s , ref int nwds , [Out] double[] wa , ref int iwa , [Out] double[] wds , [Out] int[] isf , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13BEFT")] static extern 
    void G13BEFT32 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH32 print_rech , ref int iemode , [In] int[] mr , ref int nser , [In] int[,] mt , [In] [Out] double[] para , ref int npara , ref int kfc , ref int nxxy , [In] [Out] double[,] xxy , ref int ldxxy , ref int kef , ref int nit , ref int kzsp , [In] [Out] double[] zsp , out int itc , [Out] double[] sd , [Out] double[,] cm , ref int ldcm , out double s , out double d , out int ndf , ref int kzef , [Out] double[] res , [Out] double[] sttf , ref int isttf , out int nsttf , [Out] double[] wa , ref int iwa , [Out] int[] mwa , ref int imwa , ref int kpriv , ref int nout , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13BEFT")] static extern 
    void G13BEFT64 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH64 print_rech , ref int iemode , [In] int[] mr , ref int nser , [In] int[,] mt , [In] [Out] double[] para , ref int npara , ref int kfc , ref int nxxy , [In] [Out] double[,] xxy , ref int ldxxy , ref int kef , ref int nit , ref int kzsp , [In] [Out] double[] zsp , out int itc , [Out] double[] sd , [Out] double[,] cm , ref int ldcm , out double s , out double d , out int ndf , ref int kzef , [Out] double[] res , [Out] double[] sttf , ref int isttf , out int nsttf , [Out] double[] wa , ref int iwa , [Out] int[] mwa , ref int imwa , ref int kpriv , ref int nout , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13BGFT")] static extern 
    void G13BGFT32 ( ref int sorder , ref int iemode , [In] [Out] double[] sttf , ref int nsttf , [In] int[] mr , ref int nser , [In] int[,] mt , [In] double[] para , ref int npara , ref int nnv , [In] [Out] double[,] xxyn , ref int ldxxyn , ref int kzef , [Out] double[] res , [Out] double[] wa , ref int iwa , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13BGFT")] static extern 
    void G13BGFT64 ( ref int sorder , ref int iemode , [In] [Out] double[] sttf , ref int nsttf , [In] int[] mr , ref int nser , [In] int[,] mt , [In] double[] para , ref int npara , ref int nnv , [In] [Out] double[,] xxyn , ref int ldxxyn , ref int kzef , [Out] double[] res , [Out] double[] wa , ref int iwa , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13BJFT")] static extern 
    void G13BJFT32 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH32 print_rech , ref int iemode , [In] int[] mr , ref int nser , [In] int[,] mt , [In] [Out] double[] para , ref int npara , ref int kfc , ref int nev , ref int nfv , [In] [Out] double[,] xxy , ref int ldxxy , ref int kzef , [In] [Out] double[] rmsxy , [In] [Out] int[,] mrx , [In] double[,] parx , ref int ldparx , [Out] double[] fva , [Out] double[] fsd , [Out] double[] sttf , ref int isttf , out int nsttf , [Out] double[] wa , ref int iwa , [Out] int[] mwa , ref int imwa , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13BJFT")] static extern 
    void G13BJFT64 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH64 print_rech , ref int iemode , [In] int[] mr , ref int nser , [In] int[,] mt , [In] [Out] double[] para , ref int npara , ref int kfc , ref int nev , ref int nfv , [In] [Out] double[,] xxy , ref int ldxxy , ref int kzef , [In] [Out] double[] rmsxy , [In] [Out] int[,] mrx , [In] double[,] parx , ref int ldparx , [Out] double[] fva , [Out] double[] fsd , [Out] double[] sttf , ref int isttf , out int nsttf , [Out] double[] wa , ref int iwa , [Out] int[] mwa , ref int imwa , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13CAFT")] static extern 
    void G13CAFT32 ( ref int nx , ref int mtx , ref double px , ref int iw , ref int mw , ref int ic , ref int nc , [In] [Out] double[] c , ref int kc , ref int l , ref int lg , ref int nxg , [In] [Out] double[] xg , out int ng , [Out] double[] stats , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13CAFT")] static extern 
    void G13CAFT64 ( ref int nx , ref int mtx , ref double px , ref int iw , ref int mw , ref int ic , ref int nc , [In] [Out] double[] c , ref int kc , ref int l , ref int lg , ref int nxg , [In] [Out] double[] xg , out int ng , [Out] double[] stats , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13CBFT")] static extern 
    void G13CBFT32 ( ref int nx , ref int mtx , ref double px , ref int mw , ref double pw , ref int l , ref int kc , ref int lg , [In] [Out] double[] xg , out int ng , [Out] double[] stats , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13CBFT")] static extern 
    void G13CBFT64 ( ref int nx , ref int mtx , ref double px , ref int mw , ref double pw , ref int l , ref int kc , ref int lg , [In] [Out] double[] xg , out int ng , [Out] double[] stats , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13CCFT")] static extern 
    void G13CCFT32 ( ref int nxy , ref int mtxy , ref double pxy , ref int iw , ref int mw , ref int ish , ref int ic , ref int nc , [In] [Out] double[] cxy , [In] [Out] double[] cyx , ref int kc , ref int l , ref int nxyg , [In] [Out] double[] xg , [In] [Out] double[] yg , out int ng , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13CCFT")] static extern 
    void G13CCFT64 ( ref int nxy , ref int mtxy , ref double pxy , ref int iw , ref int mw , ref int ish , ref int ic , ref int nc , [In] [Out] double[] cxy , [In] [Out] double[] cyx , ref int kc , ref int l , ref int nxyg , [In] [Out] double[] xg , [In] [Out] double[] yg , out int ng , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13CDFT")] static extern 
    void G13CDFT32 ( ref int nxy , ref int mtxy , ref double pxy , ref int mw , ref int ish , ref double pw , ref int l , ref int kc , [In] [Out] double[] xg , [In] [Out] double[] yg , out int ng , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13CDFT")] static extern 
    void G13CDFT64 ( ref int nxy , ref int mtxy , ref double pxy , ref int mw , ref int ish , ref double pw , ref int l , ref int kc , [In] [Out] double[] xg , [In] [Out] double[] yg , out int ng , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13CEFT")] static extern 
    void G13CEFT32 ( [In] double[] xg , [In] double[] yg , [In] double[] xyrg , [In] double[] xyig , ref int ng , [In] double[] stats , [Out] double[] ca , [Out] double[] calw , [Out] double[] caup , out double t , [Out] double[] sc , [Out] double[] sclw , [Out] double[] scup , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13CEFT")] static extern 
    void G13CEFT64 ( [In] double[] xg , [In] double[] yg , [In] double[] xyrg , [In] double[] xyig , ref int ng , [In] double[] stats , [Out] double[] ca , [Out] double[] calw , [Out] double[] caup , out double t , [Out] double[] sc , [Out] double[] sclw , [Out] double[] scup , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13CFFT")] static extern 
    void G13CFFT32 ( [In] double[] xg , [In] double[] yg , [In] double[] xyrg , [In] double[] xyig , ref int ng , [In] double[] stats , [Out] double[] gn , [Out] double[] gnlw , [Out] double[] gnup , [Out] double[] ph , [Out] double[] phlw , [Out] double[] phup , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13CFFT")] static extern 
    void G13CFFT64 ( [In] double[] xg , [In] double[] yg , [In] double[] xyrg , [In] double[] xyig , ref int ng , [In] double[] stats , [Out] double[] gn , [Out] double[] gnlw , [Out] double[] gnup , [Out] double[] ph , [Out] double[] phlw , [Out] double[] phup , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13CGFT")] static extern 
    void G13CGFT32 ( [In] double[] xg , [In] double[] yg , [In] double[] xyrg , [In] double[] xyig , ref int ng , [In] double[] stats , ref int l , ref int n , [Out] double[] er , out double erlw , out double erup , [Out] double[] rf , out double rfse , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13CGFT")] static extern 
    void G13CGFT64 ( [In] double[] xg , [In] double[] yg , [In] double[] xyrg , [In] double[] xyig , ref int ng , [In] double[] stats , ref int l , ref int n , [Out] double[] er , out double erlw , out double erup , [Out] double[] rf , out double rfse , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13DDFT")] static extern 
    void G13DDFT32 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH32 print_rech , ref int k , ref int n , ref int ip , ref int iq , ref int mean_boolean_int , [In] [Out] double[] par , ref int npar , [In] [Out] double[,] qq , ref int kmax , [In] double[,] w , [In] int[] parhld_boolean_int_array , ref int exact_boolean_int , ref int iprint , ref double cgetol , ref int maxcal , ref int ishow , ref int lp , out int niter , out double rlogl , [Out] double[,] v , [Out] double[] g , [Out] double[,] cm , ref int ldcm , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13DDFT")] static extern 
    void G13DDFT64 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH64 print_rech , ref int k , ref int n , ref int ip , ref int iq , ref int mean_boolean_int , [In] [Out] double[] par , ref int npar , [In] [Out] double[,] qq , ref int kmax , [In] double[,] w , [In] int[] parhld_boolean_int_array , ref int exact_boolean_int , ref int iprint , ref double cgetol , ref int maxcal , ref int ishow , ref int lp , out int niter , out double rlogl , [Out] double[,] v , [Out] double[] g , [Out] double[,] cm , ref int ldcm , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13DJFT")] static extern 
    void G13DJFT32 ( ref int sorder , ref int iemode , ref int k , ref int n , [In] double[,] z , ref int kmax , [In] byte[] tr_byteArray , int tr_element_len , [In] int[] id , [In] double[,] delta , ref int ip , ref int iq , byte[] mean , int mean_len , [In] double[] par , ref int lpar , [In] [Out] double[,] qq , [In] double[,] v , ref int lmax , [Out] double[,] predz , [Out] double[,] sefz , [Out] double[] dnref , ref int lref , [Out] double[] work , ref int lwork , [Out] int[] iwork , ref int liwork , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13DJFT")] static extern 
    void G13DJFT64 ( ref int sorder , ref int iemode , ref int k , ref int n , [In] double[,] z , ref int kmax , [In] byte[] tr_byteArray , [In] int[] id , [In] double[,] delta , ref int ip , ref int iq , byte[] mean , [In] double[] par , ref int lpar , [In] [Out] double[,] qq , [In] double[,] v , ref int lmax , [Out] double[,] predz , [Out] double[,] sefz , [Out] double[] dnref , ref int lref , [Out] double[] work , ref int lwork , [Out] int[] iwork , ref int liwork , byte[] errbuf , ref int ifail , long tr_element_len , long mean_len , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13DKFT")] static extern 
    void G13DKFT32 ( ref int sorder , ref int k , ref int lmax , ref int m , ref int mlast , [In] double[,] z , ref int kmax , [In] [Out] double[] dnref , ref int lref , [Out] double[,] v , [In] [Out] double[,] predz , [In] [Out] double[,] sefz , [Out] double[] work , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13DKFT")] static extern 
    void G13DKFT64 ( ref int sorder , ref int k , ref int lmax , ref int m , ref int mlast , [In] double[,] z , ref int kmax , [In] [Out] double[] dnref , ref int lref , [Out] double[,] v , [In] [Out] double[,] predz , [In] [Out] double[,] sefz , [Out] double[] work , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13DLFT")] static extern 
    void G13DLFT32 ( ref int sorder , ref int k , ref int n , [In] double[,] z , ref int kmax , [In] byte[] tr_byteArray , int tr_element_len , [In] int[] id , [In] double[,] delta , [Out] double[,] w , out int nd , [Out] double[] work , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13DLFT")] static extern 
    void G13DLFT64 ( ref int sorder , ref int k , ref int n , [In] double[,] z , ref int kmax , [In] byte[] tr_byteArray , [In] int[] id , [In] double[,] delta , [Out] double[,] w , out int nd , [Out] double[] work , byte[] errbuf , ref int ifail , long tr_element_len , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13DXFT")] static extern 
    void G13DXFT32 ( ref int k , ref int ip , [In] double[] par , [Out] double[] rr , [Out] double[] ri , [Out] double[] rmod , [Out] double[] work , [Out] int[] iwork , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13DXFT")] static extern 
    void G13DXFT64 ( ref int k , ref int ip , [In] double[] par , [Out] double[] rr , [Out] double[] ri , [Out] double[] rmod , [Out] double[] work , [Out] int[] iwork , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13FAFT")] static extern 
    void G13FAFT32 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH32 print_rech , ref int iemode , byte[] dist , int dist_len , [In] double[] yt , [In] double[,] x , ref int ldx , ref int num , ref int ip , ref int iq , ref int nreg , ref int mn , ref int isym , ref int npar , [In] [Out] double[] theta , [Out] double[] se , [Out] double[] sc , [Out] double[,] covr , ref int ldcovr , ref double hp , [Out] double[] et , [Out] double[] ht , out double lgf , [In] int[] copts_boolean_int_array , ref int maxit , ref double tol , [Out] double[] work , ref int lwork , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13FAFT")] static extern 
    void G13FAFT64 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH64 print_rech , ref int iemode , byte[] dist , [In] double[] yt , [In] double[,] x , ref int ldx , ref int num , ref int ip , ref int iq , ref int nreg , ref int mn , ref int isym , ref int npar , [In] [Out] double[] theta , [Out] double[] se , [Out] double[] sc , [Out] double[,] covr , ref int ldcovr , ref double hp , [Out] double[] et , [Out] double[] ht , out double lgf , [In] int[] copts_boolean_int_array , ref int maxit , ref double tol , [Out] double[] work , ref int lwork , byte[] errbuf , ref int ifail , long dist_len , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13FBFT")] static extern 
    void G13FBFT32 ( ref int num , ref int nt , ref int ip , ref int iq , [In] double[] theta , ref double gamma , [Out] double[] fht , [In] double[] ht , [In] double[] et , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13FBFT")] static extern 
    void G13FBFT64 ( ref int num , ref int nt , ref int ip , ref int iq , [In] double[] theta , ref double gamma , [Out] double[] fht , [In] double[] ht , [In] double[] et , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13FCFT")] static extern 
    void G13FCFT32 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH32 print_rech , ref int iemode , byte[] dist , int dist_len , [In] double[] yt , [In] double[,] x , ref int ldx , ref int num , ref int ip , ref int iq , ref int nreg , ref int mn , ref int npar , [In] [Out] double[] theta , [Out] double[] se , [Out] double[] sc , [Out] double[,] covr , ref int ldcovr , ref double hp , [Out] double[] et , [Out] double[] ht , out double lgf , [In] int[] copts_boolean_int_array , ref int maxit , ref double tol , [Out] double[] work , ref int lwork , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13FCFT")] static extern 
    void G13FCFT64 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH64 print_rech , ref int iemode , byte[] dist , [In] double[] yt , [In] double[,] x , ref int ldx , ref int num , ref int ip , ref int iq , ref int nreg , ref int mn , ref int npar , [In] [Out] double[] theta , [Out] double[] se , [Out] double[] sc , [Out] double[,] covr , ref int ldcovr , ref double hp , [Out] double[] et , [Out] double[] ht , out double lgf , [In] int[] copts_boolean_int_array , ref int maxit , ref double tol , [Out] double[] work , ref int lwork , byte[] errbuf , ref int ifail , long dist_len , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13FDFT")] static extern 
    void G13FDFT32 ( ref int num , ref int nt , ref int ip , ref int iq , [In] double[] theta , ref double gamma , [Out] double[] fht , [In] double[] ht , [In] double[] et , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13FDFT")] static extern 
    void G13FDFT64 ( ref int num , ref int nt , ref int ip , ref int iq , [In] double[] theta , ref double gamma , [Out] double[] fht , [In] double[] ht , [In] double[] et , byte[] errbuf , ref int ifail , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13FEFT")] static extern 
    void G13FEFT32 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH32 print_rech , ref int iemode , byte[] dist , int dist_len , [In] double[] yt , [In] double[,] x , ref int ldx , ref int num , ref int ip , ref int iq , ref int nreg , ref int mn , ref int npar , [In] [Out] double[] theta , [Out] double[] se , [Out] double[] sc , [Out] double[,] covr , ref int ldcovr , ref double hp , [Out] double[] et , [Out] double[] ht , out double lgf , [In] int[] copts_boolean_int_array , ref int maxit , ref double tol , [Out] double[] work , ref int lwork , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13FEFT")] static extern 
    void G13FEFT64 ( ref int sorder , PrintManager.MessageLogger print_rec , PrintManager.PRINT_RECH64 print_rech , ref int iemode , byte[] dist , [In] double[] yt , [In] double[,] x , ref int ldx , ref int num , ref int ip , ref int iq , ref int nreg , ref int mn , ref int npar , [In] [Out] double[] theta , [Out] double[] se , [Out] double[] sc , [Out] double[,] covr , ref int ldcovr , ref double hp , [Out] double[] et , [Out] double[] ht , out double lgf , [In] int[] copts_boolean_int_array , ref int maxit , ref double tol , [Out] double[] work , ref int lwork , byte[] errbuf , ref int ifail , long dist_len , long errbuf_len);

    [DllImport("DTW3A02DA.DLL", EntryPoint = "G13FFFT")] static extern 
    void G13FFFT32 ( ref int num , ref int nt , ref int ip , ref int iq , [In] double[] theta , ref double gamma , [Out] double[] fht , [In] double[] ht , [In] double[] et , byte[] errbuf , int errbuf_len , ref int ifail);
    [DllImport("DTW6402DA.DLL", EntryPoint = "G13FFFT")] static extern 
    void G13FFFT64 ( ref int num , ref int nt , ref int ip , ref int iq , [In] double[] theta , ref double gamma , [Out] double[] fht , [In] double[] ht , [In] double[] et , byte[] errbuf , ref int ifail , long errbuf_len);


#endif
    #endregion
  }
}
