/*
 * Fits an orthographic camera to a panel grid while keeping strips at the screen's bottom and top
 * free. SetCameraView sizes the view so the maximum grid height fills the band between them. It
 * then centres the grid and widens the view if the maximum width would not fit.
 */
using UnityEngine;

namespace fill
{
    public class GameCamera : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.UI.CanvasScaler canvasScaler;

        private const float heightBannerAd = 50f;
        private const float heightHeader = 48f;

        public void SetCameraView(Vector2 matrixPanel)
        {
            var cameraComponent = GetComponent<Camera>();

            var scaleWidth = GameManager.Instance.DisplayResolutionScale;

            var scaleHeight = Screen.width / canvasScaler.referenceResolution.x;


            //この高さはオブジェクト位置の確保分として必要
            var headerHeight = heightBannerAd * scaleWidth;
            var menuHeight = heightHeader * scaleHeight;

            var topPosition = cameraComponent.ScreenToViewportPoint(new Vector3(Screen.width, headerHeight));
            var bottomPosition = cameraComponent.ScreenToViewportPoint(new Vector3(Screen.width, menuHeight));

            var panelHeightSizeRate = 1.0f - topPosition.y - bottomPosition.y;

            // A free band of 0.8 with a MaxPanel.y of 8 gives a view 10 units high, so the size is
            // 5.
            cameraComponent.orthographicSize = GameConst.MaxPanel.y / panelHeightSizeRate * 0.5f;
            var panelXPos = matrixPanel.x * 0.5f;
            // Puts world y 0 just above the bottom strip, whose share of the screen is
            // topPosition.y.
            var panelYPos = cameraComponent.orthographicSize - topPosition.y * GameConst.MaxPanel.y / panelHeightSizeRate;

            // Lowering the camera by half the unused height centres a shorter grid; a grid of 6
            // against 8 moves it down by 1.
            panelYPos -= (GameConst.MaxPanel.y - matrixPanel.y) * 0.5f;

            transform.position = new Vector3(panelXPos,panelYPos,transform.position.z);

            // カメラ幅がパネルの最大幅に足りない場合はカメラ幅基準でorthograpicSizeを再計算する
            float viewportHeight = cameraComponent.orthographicSize * 2.0f;
            if (GameConst.MaxPanel.x > viewportHeight * cameraComponent.aspect)
            {
                cameraComponent.orthographicSize = GameConst.MaxPanel.x / cameraComponent.aspect * 0.5f;
            }
        }
    }
}
