/*
 * Drives the main camera for scene presentation. It resets its transform and image effects,
 * switches effects on or off from scene view data, hands a follow target to FollowCamera, and
 * snapshots its transform into avgViewImageData. Each frame it recomputes pars, the world size of
 * one pixel of a 1280 by 720 layout at depth zz. The effect and helper properties look up
 * components on the same object on every access, so each one must be attached for the calls that
 * use it.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityStandardAssets.ImageEffects;

namespace AvgSystem
{
    public class AvgMainCameraHandler : ComponentsBase
    {
        public float zz = 0;
        public Vector3 pars;

        public Blur fxBlur { get { return this.GetComponent<Blur>(); } }
        public Grayscale fxGrayscale { get { return this.GetComponent<Grayscale>(); } }
        public SepiaTone fxSepiaTone { get { return this.GetComponent<SepiaTone>(); } }
        public Bloom fxBloom { get { return this.GetComponent<Bloom>(); } }
        public SunShafts fxSunShafts { get { return this.GetComponent<SunShafts>(); } }
        public VignetteAndChromaticAberration fxVignetteAndChromaticAberration { get { return this.GetComponent<VignetteAndChromaticAberration>(); } }
        public FollowCamera followCamera { get { return this.GetComponent<FollowCamera>(); } }
        public AvgMoveHandler moveControl { get { return this.GetComponent<AvgMoveHandler>(); } }

        /// <summary>
        /// Centre of the 1280 by 720 layout, (640, 360), set 1000 units back along z.
        /// </summary>
        public Vector3 camCenter { get { return new Vector3(1280f / 2, 720f / 2, -1000f); } }



        /// <summary>
        /// start
        /// </summary>
        void Start()
        {
            pars = GetScaleScreen(new Vector3(1280, 720, zz));
        }

        /// <summary>
        /// update
        /// </summary>
        void Update()
        {
            // Recomputed every frame so that pars follows changes to zz, to the camera or to the
            // screen.
            pars = GetScaleScreen(new Vector3(1280, 720, zz));
        }


        /// <summary>
        /// 获取缩放后的大小
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public Vector3 GetScaleScreen(Vector3 v)
        {
            // The bottom-left and top-right viewport corners are projected into world space at
            // distance v.z from the camera.
            Vector3 lp = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, v.z));
            Vector3 rp = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, v.z));

            Vector3 p = new Vector3();
            // World units per layout pixel. For example, a view 12.8 units wide divided by 1280
            // gives x = 0.01. The z component is fixed at 1 rather than divided.
            p.x = ((rp.x - lp.x) / v.x);
            p.y = ((rp.y - lp.y) / v.y);
            p.z = 1;
            return p;
        }

        /// <summary>
        /// setClear
        /// </summary>
        public void SetClear()
        {
            moveControl.moveInit();
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;
            transform.localEulerAngles = Vector3.zero;
            this.fxBlur.enabled = false;
            this.fxGrayscale.enabled = false;
            this.fxSepiaTone.enabled = false;
            this.fxBloom.enabled = false;
            this.fxSunShafts.enabled = false;
            this.fxVignetteAndChromaticAberration.enabled = false;
        }

        public void SetCameraEfx(avgViewEffectsData gimage)
        {
            // Null switches off all six effects, the same as SetClear but without the transform
            // reset.
            if (gimage == null)
            {
                this.fxBlur.enabled = false;
                this.fxGrayscale.enabled = false;
                this.fxSepiaTone.enabled = false;
                this.fxBloom.enabled = false;
                this.fxSunShafts.enabled = false;
                this.fxVignetteAndChromaticAberration.enabled = false;
            }
            else
            {
                // Only four effects are set here. Sun shafts and vignette keep their current state
                // unless SetClear or a null argument has turned them off.
                this.fxBlur.enabled = gimage.cam_efx_blur;
                this.fxGrayscale.enabled = gimage.cam_efx_gray;
                this.fxSepiaTone.enabled = gimage.cam_efx_sepia;
                this.fxBloom.enabled = gimage.cam_efx_glow;
            }
        }

        /// <summary>
        /// setTarget
        /// </summary>
        /// <param name="targ"></param>
        public void SetFollowCamera(int targ)
        {
            followCamera.setTarget(targ);
        }

        /// <summary>
        /// GetCamera
        /// </summary>
        /// <returns></returns>
        public avgViewImageData GetCamera()
        {
            avgViewImageData g = new avgViewImageData();
            // Only the transform is filled in on the returned data.
            g.transform = new TransformSerializer(this.transform);
            return g;
        }
    }
}
