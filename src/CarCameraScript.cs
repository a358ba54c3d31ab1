/*
 * Runs a chase camera that follows a car from behind. Each frame the camera eases its yaw toward
 * the car's heading plus a touch-dragged offset, and its height toward the car's height plus a
 * fixed lift. It then places itself distance units behind along that yaw and looks at the car. It
 * also rolls with the device's sideways tilt and widens its field of view as the car speeds up.
 * The target yaw is written at the end of Update and read at the start of the next one, so it
 * trails by one frame and is 0 on the first frame.
 */
using UnityEngine;

    public class CarCameraScript : MonoBehaviour 
    {
        public GameObject carGO;
        /// <summary>
        /// Start overwrites this with carGO's transform, so a value assigned here is replaced.
        /// </summary>
        public Transform car; // Drag your car here

        public float distance = 6.4f; // distance from follow object.
        public float height = 1.4f; // heigth of camera from follow object.

        //these are defaults.
        public float rotationDamping = 3.0f;
        public float rotationDampingCurrent = 3.0f;
        public float heightDamping = 2.0f;
        /// <summary>
        /// Yaw offset in degrees built up from horizontal drags and added to the car's yaw; only
        /// touch input changes it.
        /// </summary>
        public float defaultAngle;
        public float defaultZ;     

        /// <summary>
        /// Smoothed roll from the previous frame; the next frame eases from this value.
        /// </summary>
        public float lastDefaultZ;
        Vector3 rotationVector; // Rotation Vector
       
        public float zoomRatio = 0.5f; // Zoom Ratio
       
        public float defaultFOV = 60; // Default camera's field of view
        Quaternion currentRotation;
        
        Event mouseEvent;

        public float xSpeed = 2.5f;
       
        /// <summary>
        /// Screen.dpi is 0 on devices that don't report it. The drag's share of the screen width is
        /// the same at any dpi, so the baseline 160 stands in there.
        /// </summary>
        float dpi;
        int screenSizeMin;
        int screenSizeMax;
       

        void Start()
        {
            dpi = Screen.dpi > 0 ? Screen.dpi : 160;
            screenSizeMax = Screen.width;
            screenSizeMin = Screen.height;

            car = carGO.transform;                     
        }

        void  Update ()                                
        {
            float wantedRotationAngle = rotationVector.y;
            float wantedHeight = car.position.y + height;
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;
            
            if(RotateCamera.existTouch)
            {          
                // RotateCamera.idTouch is used as the index into the current touches.
                Touch touch = Input.GetTouch(RotateCamera.idTouch);

                float deltaX = touch.deltaPosition.x;
                float deltaY = touch.deltaPosition.y;

                float Value = 0;

                if (deltaX != 0)
                {
                    float deltaPercent = Mathf.Abs(deltaX)/dpi;
                    // The ratio is the drag's fraction of screen width, clamped to 0..1. On a
                    // 1080-pixel-wide screen a 108-pixel drag gives 0.1, so Value is 0.25 degrees
                    // with xSpeed 2.5.
                    float lerpValue = Mathf.InverseLerp(0,screenSizeMax/dpi, deltaPercent);
                    Value = Mathf.Lerp(0, xSpeed, lerpValue);

                    if(deltaX<0)
                    {
                       Value = -Value;
                    }

                    defaultAngle+=Value;

                }
            }
            else
            {
                rotationDampingCurrent = rotationDamping;
            }

            // t is damping times frame time, e.g. 3 × 1/60 = 0.05, which closes 5% of the gap per
            // frame; LerpAngle takes the short way across the 0/360 seam.
            currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDampingCurrent * Time.deltaTime);                   
                    
            
            currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            
            currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
            
            // Set the height of the camera
            transform.position = car.position;
            // Back away from the car along the damped yaw's forward axis; the next line then
            // replaces y with the damped height.
            transform.position -= currentRotation * Vector3.forward * distance;
            transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);                             
                     

            transform.LookAt (car); // Always point the camera toward the car
      
            // Sideways tilt becomes a roll angle: an acceleration x of 0.5 gives -22.5 degrees.
            defaultZ = -Input.acceleration.x*45;

            // Bigger tilt changes ease faster. A 2° change gives f = 4, while a 30° change hits
            // the cap of 50, which with a 0.02 fixed step makes t = 1, so the roll jumps straight
            // to the target.
            float f = 2*Mathf.Abs(Mathf.DeltaAngle(lastDefaultZ,defaultZ));
            f = Mathf.Clamp(f,1,50);

            defaultZ = Mathf.LerpAngle(lastDefaultZ, defaultZ, Time.fixedDeltaTime*f); 
            lastDefaultZ = defaultZ;             
          
            // Roll is applied after LookAt so that LookAt's pitch and yaw are kept.
            transform.eulerAngles = new Vector3 (transform.eulerAngles.x,    transform.eulerAngles.y, defaultZ);            
      
            Vector3 carVelo;
            carVelo = car.InverseTransformDirection (car.GetComponent<Rigidbody>().velocity);          
           
            // Becomes the wanted yaw at the start of the next Update.
            rotationVector.y = car.eulerAngles.y + defaultAngle;
       
            float acc = car.GetComponent <Rigidbody> ().velocity.magnitude;

            // Needs a Rigidbody on the car and a Camera on this object; at 30 units/s with
            // zoomRatio 0.5 the view is 60 + 15 = 75 degrees.
            GetComponent<Camera>().fieldOfView = defaultFOV +(acc*zoomRatio);
        }
}
